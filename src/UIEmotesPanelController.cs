/*
 * Runs the in-match emote picker: a toggle button slides a frame of emote buttons in and out.
 * Clicking an emote sends it over the network and starts a cooldown, and displayed emotes go to
 * the local or remote displayer. Update drives the auto-hide timeout, outside-click closing and
 * the cooldown that also locks the toggle. Start fills the buttons array that Init wires up, so
 * Start must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIEmotesPanelController : MonoBehaviour
{
    [SerializeField]
    private Camera uiCam;
    [SerializeField]
    private RectTransform frame;
    [SerializeField]
    private RectTransform toggleButton;
    [SerializeField]
    private Sprite toggleBtnEnabled;
    [SerializeField]
    private Sprite toggleBtnDisabled;
    private Image toggleBtnImage;

    [SerializeField]
    private UIEmoteDisplayer localDisplayer, remoteDisplayer;

    [SerializeField]
    private float autoTimeOut = 5;
    /// <summary>
    /// This holds the seconds left before an open frame closes itself, and each Show resets it.
    /// </summary>
    float _timeOut;

    [SerializeField]
    private float easeDuration = 0.4f;

    private bool canClick = true;

    [HeaderAttribute("Tweening values")]
    [SerializeField]
    private Vector3 inPosition;
    [SerializeField]
    private GoEaseType easeIn;
    [SerializeField]
    private GoEaseType easeOut;

    bool isShowing;
    GoTweenConfig tweenIn, tweenOut;
    UIEmoteTextButton[] buttons;

    Dictionary<int, UIEmoteTextButton> emoteDict = new Dictionary<int, UIEmoteTextButton>();
    /// <summary>
    /// internalCD counts down until it drops below zero; while it is zero or more the toggle
    /// ignores clicks and shows the disabled sprite.
    /// </summary>
    float emoteCooldown, internalCD;
    int emoteCount;
    int maxAllowedEmotes;

    #region Monobehaviour functions

    void Start() {
        _timeOut = autoTimeOut;

        tweenIn = new GoTweenConfig()
            .anchoredPosition(inPosition, false)
            .setEaseType(easeIn);

        tweenOut = new GoTweenConfig()
            .anchoredPosition(inPosition - new Vector3(750, 0, 0), false)
            .setEaseType(easeOut);

        // The frame starts 750 units left of inPosition, the same spot tweenOut moves it to.
        frame.anchoredPosition = inPosition - new Vector3(750, 0, 0);

        buttons = GetComponentsInChildren<UIEmoteTextButton>();
        toggleBtnImage = toggleButton.GetComponent<Image>();

        for (int i = 0; i < buttons.Length; i++) {
            // Button ids are the keys DisplayEmote looks up, and two buttons sharing an id make
            // Add throw.
            emoteDict.Add(buttons[i].id, buttons[i]);
        }
        // Starting internalCD at the full cooldown keeps the toggle locked for that long after
        // Start.
        emoteCooldown = internalCD = InterfaceStaticData.gameSettings.coolDownBetweenEmotes;
        maxAllowedEmotes = InterfaceStaticData.gameSettings.maxAllowedEmotesPerMatch;
    }

    public void Init() {
        // In a tutorial the buttons get no callback and the toggle never slides into view.
        if (Singleton<CoreGameTutorialController>.instance.isTutorial)
            return;

        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].Init(OnEmoteButtonClick);
        }

        Vector3 pos = toggleButton.anchoredPosition;
        pos.x = 0;
        Go.to(toggleButton, 0.2f, new GoTweenConfig().anchoredPosition(pos, false).setEaseType(GoEaseType.BackOut));

        InGameEvents.OnGameOver += OnGameOver;
    }

    void OnDestroy() {
        InGameEvents.OnGameOver -= OnGameOver;
    }
    #endregion

    #region Publich methods
    public void DisplayRandomEmote(int playerID) {
        int randomIndex = Random.Range(0, 4);
        DisplayEmote(PlayerManager.GetRemotePlayer().playerID, randomIndex);
    }

    public void DisplayEmote(int playerID, int emoteID) {
        bool _isLocalPlayer = PlayerManager.GetPlayer(playerID).isLocalPlayer;
        Singleton<DataLogger>.instance.LogEmoteEvent(emoteID, playerID);

        // A local emote against an AI opponent is also raised as an in-game event.
        if (_isLocalPlayer && PlayerManager.GetRemotePlayer().isAI)
            InGameEvents.EmoteReceived(emoteID);

        UIEmoteTextButton emote;
        // The emote's own button supplies what is shown: its label text, or its image sprite when
        // isSmiley is set.
        if (emoteDict.TryGetValue(emoteID, out emote)) {
            if (!emote.isSmiley) {
                if (_isLocalPlayer) {
                    localDisplayer.DisplayText(emote.label.text);
                } else {
                    remoteDisplayer.DisplayText(emote.label.text);
                }
            }
            else {
                if (_isLocalPlayer) {
                    localDisplayer.DisplaySmiley(emote.image.sprite);
                } else {
                    remoteDisplayer.DisplaySmiley(emote.image.sprite);
                }
            }
        } else {
            Debug.LogError("Emote ID mismatch. Tried to get emote with ID: " + emoteID);
        }
    }

    public void OnEmoteButtonClick(UIEmoteTextButton buttonClicked) {
        NetworkSingleTon<PlayerNetworkController>.instance.SendEmote(buttonClicked.id, PlayerManager.GetLocalPlayer().playerID);
        SetCooldown();
        emoteCount++;
        toggleBtnImage.sprite = toggleBtnDisabled;
        // The count is checked after incrementing, so with maxAllowedEmotes 3 the toggle slides
        // away on the fourth sent emote.
        if (emoteCount > maxAllowedEmotes) {
            HideButton();
        }
        Hide();
    }

    void SetCooldown() {
        internalCD = emoteCooldown;
    }

    void OnGameOver(GameResults results = null) {
        // This is the same off-screen slide as HideButton, delayed by 4 seconds.
        Go.to(toggleButton.transform, 0.2f, new GoTweenConfig().anchoredPosition(new Vector2(-400, 0), false).setDelay(4));
    }

    void HideButton() {
        Go.to(toggleButton.transform, 0.2f, new GoTweenConfig().anchoredPosition(new Vector2(-400, 0), false));
    }
    #endregion

    #region UI callbacks
    public void OnToggleButtonClicked() {
        // Clicks are ignored while a frame tween is still settling or the cooldown runs; canClick
        // returns after easeDuration through ResetClickability.
        if (!canClick || internalCD >= 0)
            return;

        if (!isShowing)
            Show();
        else
            Hide();

        canClick = false;
    }
    #endregion

    #region Core
    void Update() {
        //automatic timeout to hide emote selector
        if (isShowing && _timeOut >= 0)
            _timeOut -= Time.deltaTime;
        // Hide clears isShowing, so this fires once per timeout rather than every frame.
        if (isShowing && _timeOut <= 0)
            Hide();

        //outside of ui click listener
        if (Input.GetMouseButtonDown(0))
            CheckForOutSideClick();

        if (internalCD >= 0) {
            toggleBtnImage.sprite = toggleBtnDisabled;
            internalCD -= Time.deltaTime;
        } else {
            toggleBtnImage.sprite = toggleBtnEnabled;
        }
    }

    /// <summary>
    /// hide emote selector when player clicks outside of UI
    /// </summary>
    void CheckForOutSideClick() {
        Vector2 mousePos;
        // The mouse is converted into each rect's local space so Rect.Contains can test it against
        // that rect's own bounds.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(frame, Input.mousePosition, uiCam, out mousePos);

        Vector2 localMouse;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(toggleButton, Input.mousePosition, uiCam, out localMouse);

        if (isShowing) {
            if (!this.frame.rect.Contains(mousePos)) {
                // Clicks on the toggle button are excluded so only OnToggleButtonClicked decides
                // what they do.
                if (!toggleButton.rect.Contains(localMouse)) {
                    Hide();
                }
            }
        }
    }

    IEnumerator ResetClickability() {
        yield return new WaitForSeconds(easeDuration);
        canClick = true;
    }

    void Show() {
        _timeOut = autoTimeOut;
        isShowing = true;
        // Killing the frame's tweens first stops a half-finished slide from fighting the new one.
        Go.killAllTweensWithTarget(frame);
        Go.to(frame, easeDuration, tweenIn);
        StartCoroutine(ResetClickability());
    }

    void Hide() {
        isShowing = false;
        Go.killAllTweensWithTarget(frame);
        // Closing uses half the opening duration.
        Go.to(frame, easeDuration * 0.5f, tweenOut);
        StartCoroutine(ResetClickability());
    }
    #endregion
}
