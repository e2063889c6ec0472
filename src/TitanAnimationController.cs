/*
 * Drives a titan's Animators together, turning TitanState requests into animator triggers and
 * audio cues and reporting clip lengths. In a game the titan is set up by Init(TitanController,
 * bool), which also wires the FX controllers, the random-idle behaviour and the game-over and
 * spell-aborted events. In menus it is set up by Init(int), which sets up only audio and the idle.
 * Every animator gets the same trigger, and requests are ignored until one of the Init methods has
 * set isInited.
 */
using AssetBundles;
using UnityEngine;

public class TitanAnimationController : MonoBehaviour
{
	/// <summary>
	/// All entries get the same triggers, but only the first is read for current state, clip
	/// lengths and the random-idle behaviour.
	/// </summary>
	[SerializeField]
	private Animator[] anims;

	public TitanController titanController;

	private TitanAudioController audioController;

	public TitanSkinController skinController;

	[SerializeField]
	private TitanManaPotionFXController manaPotionFXController;

	[SerializeField]
	private TitanPowerFXController titanPowerFXController;

	private TitanState state;

	private bool isInited;

	[SerializeField]
	private bool hasSeparateMenuIdleAnim;

	private int IdleInt = Animator.StringToHash("idle");

	private int TauntInt = Animator.StringToHash("taunt");

	private int GameStartInt = Animator.StringToHash("start");

	private int SpellCastInt = Animator.StringToHash("spellcast");

	private int WinInt = Animator.StringToHash("win");

	private int LoseInt = Animator.StringToHash("lose");

	private int ReactNegInt = Animator.StringToHash("reactnegative");

	private int ReactPosInt = Animator.StringToHash("reactpositive");

	private int GameStartAltInt = Animator.StringToHash("altstart");

	private int ManaPotionInt = Animator.StringToHash("manapotion");

	private int MenuIdleInt = Animator.StringToHash("menuidle");

	/// <summary>
	/// While the first animator is in a state with one of these names, TriggerAnimationState sets
	/// no trigger, so this class cannot interrupt those clips.
	/// </summary>
	private string[] powerStates = new string[3] { "titanpower", "win", "lose" };

	public PlayerGameSettings settings;

	private SMBRandomIdle smbRandomIdle;

	private void Awake()
	{
		audioController = GetComponent<TitanAudioController>();
		skinController = GetComponent<TitanSkinController>();
		// Only a missing array is checked here; AlwaysAnimate keeps every animator updating even
		// when it is off screen.
		if (anims == null)
		{
			ExtensionMethods.LogError("This Titan cannot find its animator!", base.gameObject);
			return;
		}
		for (int i = 0; i < anims.Length; i++)
		{
			anims[i].cullingMode = AnimatorCullingMode.AlwaysAnimate;
		}
	}

	public void Init(TitanController controller, bool identicalTitans)
	{
		titanController = controller;
		settings = controller.mySettings;
		if (audioController)
		{
			audioController.Init(controller.mySettings.titanID);
		}
		isInited = true;
		manaPotionFXController.Init(this);
		if (titanPowerFXController)
		{
			titanPowerFXController.Init(this);
		}
		for (int i = 0; i < anims.Length; i++)
		{
			anims[i].Play("Init", 0);
		}
		// The random-idle behaviour is taken from the first animator only and given the whole
		// array.
		smbRandomIdle = anims[0].GetBehaviour<SMBRandomIdle>();
		if (smbRandomIdle)
		{
			smbRandomIdle.Init(anims);
		}
		// The game-over handler unsubscribes from spellAborted; OnGameOver is left on destroy.
		InGameEvents.OnGameOver += OnGameOver;
		Singleton<SpellManager>.instance.spellAborted += GiantPowerAborted;
	}

	/// <summary>
	/// Menu setup: no FX or event wiring, and audio receives only the titan ID, not player
	/// settings.
	/// </summary>
	public void Init(int titanID)
	{
		if (audioController)
		{
			audioController.Init(titanID);
		}
		smbRandomIdle = anims[0].GetBehaviour<SMBRandomIdle>();
		if (smbRandomIdle)
		{
			smbRandomIdle.Init(anims);
		}
		if (hasSeparateMenuIdleAnim)
		{
			// Invoke finds DelayedMenuIdle by its name, so renaming that method stops the menu
			// idle; the half-second delay also means isInited is already set when the trigger
			// runs.
			Invoke("DelayedMenuIdle", 0.5f);
		}
		else
		{
			TriggerAnimationState(TitanState.Idle);
		}
		isInited = true;
	}

	private void DelayedMenuIdle()
	{
		TriggerAnimationState(TitanState.MenuIdle);
	}

	public void OnStartGame()
	{
		if (titanController.mySettings.isLocalPlayer)
		{
			TriggerAnimationState(TitanState.GameStart);
		}
		else
		{
			TriggerAnimationState(TitanState.GameStartAlt);
		}
	}

	public void OnGameOver(GameResults res)
	{
		// Passing the local player's ID means only the local player's titan can pass
		// GiantPowerAborted's checks and reset to idle.
		GiantPowerAborted(PlayerManager.GetLocalPlayer().playerID, 0);
		Singleton<SpellManager>.instance.spellAborted -= GiantPowerAborted;
	}

	private void OnDestroy()
	{
		InGameEvents.OnGameOver -= OnGameOver;
	}

	/// <summary>
	/// Acts only when the aborting player's titan data ID is 2 and that player owns this titan; it
	/// then stops the power FX and returns to idle.
	/// </summary>
	private void GiantPowerAborted(int playerID, int spellID)
	{
		if (PlayerManager.GetPlayer(playerID).titanData.ID == 2 && titanController.mySettings.playerID == playerID)
		{
			titanPowerFXController.Stop();
			TriggerAnimationState(TitanState.Idle);
		}
	}

	/// <summary>
	/// Maps the state to a clip name, then searches the first animator's clips by name and returns
	/// that clip's length in seconds. States with no case, such as Taunt, search for an empty name
	/// and get 0, as does None or any name the controller lacks. Example: MenuIdle without a
	/// separate menu anim looks up idle1.
	/// </summary>
	public float GetAnimationDuration(TitanState state)
	{
		RuntimeAnimatorController runtimeAnimatorController = anims[0].runtimeAnimatorController;
		string text = string.Empty;
		switch (state)
		{
		case TitanState.None:
			text = string.Empty;
			break;
		case TitanState.GameStart:
			text = "start";
			break;
		case TitanState.Idle:
			text = "idle1";
			break;
		case TitanState.Lose:
			text = "lose";
			break;
		case TitanState.Win:
			text = "win";
			break;
		case TitanState.SpellCast:
			text = "titanpower";
			break;
		case TitanState.ReactionNegative:
			text = "negative";
			break;
		case TitanState.ReactionPositive:
			text = "positive";
			break;
		case TitanState.GameStartAlt:
			text = "start_alt";
			break;
		case TitanState.ManaPotion:
			text = "manapotion";
			break;
		case TitanState.MenuIdle:
			text = ((!hasSeparateMenuIdleAnim) ? "idle1" : "idle_menu");
			break;
		case TitanState.Idle_Lose:
			text = "idle_lose";
			break;
		case TitanState.Idle_Win:
			text = "idle_win";
			break;
		}
		for (int i = 0; i < runtimeAnimatorController.animationClips.Length; i++)
		{
			if (runtimeAnimatorController.animationClips[i].name == text)
			{
				return runtimeAnimatorController.animationClips[i].length;
			}
		}
		return 0f;
	}

	private bool IsGameScene()
	{
		return !UIController.instance.gameObject.activeInHierarchy;
	}

	public void TriggerAnimationState(TitanState newState)
	{
		// Requests before Init are dropped, as are all requests while any animator reference is
		// null.
		if (!isInited)
		{
			return;
		}
		for (int i = 0; i < anims.Length; i++)
		{
			if (anims[i] == null)
			{
				return;
			}
		}
		// State and audio are updated before the gates below, so a sound can play even when its
		// animation trigger is then skipped.
		state = newState;
		audioController.TriggerAudio(newState);
		// Once the game has ended in the game scene, only Win and Lose get past this point.
		if (Singleton<TitanConnector>.instance.state == TitanConnector.TitanConnectorState.PlayingGame && IsGameScene() && newState != TitanState.Win && newState != TitanState.Lose && Singleton<GameSceneController>.instance.isGameEnded)
		{
			return;
		}
		for (int j = 0; j < powerStates.Length; j++)
		{
			if (anims[0].GetCurrentAnimatorStateInfo(0).IsName(powerStates[j]))
			{
				return;
			}
		}
		// None falls back to the idle trigger; MenuIdle uses its own trigger only when the titan
		// has a separate menu idle.
		switch (state)
		{
		case TitanState.None:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(IdleInt);
			}
			break;
		case TitanState.GameStart:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(GameStartInt);
			}
			break;
		case TitanState.Idle:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(IdleInt);
			}
			break;
		case TitanState.Lose:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(LoseInt);
			}
			break;
		case TitanState.Win:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(WinInt);
			}
			break;
		case TitanState.SpellCast:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(SpellCastInt);
			}
			// Spell cast and mana potion also show their FX, when those controllers are assigned.
			if (titanPowerFXController)
			{
				titanPowerFXController.Show();
			}
			break;
		case TitanState.ReactionNegative:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(ReactNegInt);
			}
			break;
		case TitanState.ReactionPositive:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(ReactPosInt);
			}
			break;
		case TitanState.Taunt:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(TauntInt);
			}
			break;
		case TitanState.GameStartAlt:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(GameStartAltInt);
			}
			break;
		case TitanState.ManaPotion:
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(ManaPotionInt);
			}
			if (manaPotionFXController)
			{
				manaPotionFXController.Show();
			}
			break;
		case TitanState.MenuIdle:
			if (hasSeparateMenuIdleAnim)
			{
				for (int i = 0; i < anims.Length; i++)
				{
					anims[i].SetTrigger(MenuIdleInt);
				}
				break;
			}
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].SetTrigger(IdleInt);
			}
			break;
		}
	}
}
