/*
 * Pooled floating damage number at the end of a lane. Init places it above the lane end, then
 * picks the strongest behaviour whose limit the damage reaches. It plays that behaviour's
 * particles and a grow, stay and fly tween chain, and fades the text near the end. When the chain
 * completes, every particle system is reset, the object is hidden and returned to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UIVillageDamageEffectController : Poolable
{
	[SerializeField] private Text text;
    [SerializeField] private Image imageBackground;
	[SerializeField] private float[] rotations;
	[SerializeField] private UIDamageMarkerBehaviuor[] behaviours;
	
	private GoTweenChain chain;

    private Color defaultTextColor;
    private Color transTextColor;

	UIDissolveText textDissolver;

    public void Init(bool localPlayer, int laneID, int damage)
    {
        gameObject.SetActive(true);
        imageBackground.rectTransform.localRotation = Quaternion.Euler(0f, 0f, rotations[Random.Range(0,rotations.Length)]);
		
		// A lane ID of -1 falls back to lane 1.
		if(laneID == -1) laneID = 1;

		textDissolver.DoDissolveEffect(damage);

		Vector2 screenPos = Camera.main.WorldToScreenPoint(LaneManager.instance.laneControllers[laneID].GetLanePosition(LaneManager.instance.laneControllers[laneID].maxDistance, !localPlayer) + Vector3.up * 3f );
		
		Vector3 conversion;
		// The position is only updated when the screen point maps onto the game canvas; otherwise
		// the previous position is kept.
		if(RectTransformUtility.ScreenPointToWorldPointInRectangle(Singleton<UIGameController>.instance.GetRectTransform(), screenPos, Singleton<UIGameController>.instance.GetCanvas().worldCamera, out conversion))
		    GetComponent<RectTransform>().position = conversion;
		transform.localScale = Vector3.zero;

        text.text = damage.ToString();
        text.color = defaultTextColor;
		// Scans from the last entry down and uses the first whose limit is reached, so entries are
		// meant to ascend; limits 0, 10, 50 and damage -25 pick index 1.
		for(int i = behaviours.Length - 1 ; i >= 0 ; i--)
		{
			if(Mathf.Abs(damage) >= behaviours[i].limit)
			{
				behaviours[i].particleSystem.gameObject.SetActive(true);
				behaviours[i].particleSystem.Play(true);
				chain = new GoTweenChain();
				chain.append(new GoTween(transform, behaviours[i].growDuration, new GoTweenConfig().scale(behaviours[i].growScale).setEaseType(behaviours[i].growEaseType)));
				if(behaviours[i].stayDuration > 0f) chain.appendDelay(behaviours[i].stayDuration);
				if(behaviours[i].flyDuration > 0f) chain.append(new GoTween(transform, behaviours[i].flyDuration, new GoTweenConfig().localPosition(Vector3.up * behaviours[i].flyDistance, true)));
				
                
				// The fade starts shrinkDuration before the fly ends; fly 1 and shrink 0.2 give a
				// 0.8 s delay, never less than 0.01.
				Go.to(text, behaviours[i].shrinkDuration, new GoTweenConfig().colorProp("color", transTextColor, false).setEaseType(behaviours[i].shrinkEaseType).setDelay(Mathf.Max(0.01f, behaviours[i].flyDuration - behaviours[i].shrinkDuration) ));
				chain.setOnCompleteHandler(OnAnimationComplete);
				chain.play();
				break;
				
			}
		}
    }

    void OnAnimationComplete(AbstractGoTween tween)
    {
		// Every behaviour is reset, not just the one that played, so the next reuse starts clean.
		for(int i = 0; i < behaviours.Length; i++)
		{
			behaviours[i].particleSystem.Stop(true);
			behaviours[i].particleSystem.Clear();
			behaviours[i].particleSystem.gameObject.SetActive(false);
		}
		Go.killAllTweensWithTarget(text);
        gameObject.SetActive(false);

        ReturnToPool();
    }

    void OnDestroy()
    {
        if(chain != null) chain.destroy();
    }

    /// <summary>
    /// Starts hidden with particles off, and stores the text colour plus a transparent copy for the
    /// fade.
    /// </summary>
    void Awake()
    {
        gameObject.SetActive(false);
		for(int i = 0; i < behaviours.Length; i++)
		{
			behaviours[i].particleSystem.Stop();
			behaviours[i].particleSystem.Clear();
			behaviours[i].particleSystem.gameObject.SetActive(false);
		}
		
        defaultTextColor = text.color;
        transTextColor = text.color;
        transTextColor.a = 0;
		textDissolver = text.GetComponent<UIDissolveText>();
    }
}

/// <summary>
/// Tuning for one damage tier: the minimum absolute damage, its particles and its grow, stay, fly
/// and shrink timings.
/// </summary>
[Serializable]
public class UIDamageMarkerBehaviuor
{
	public int limit;
	public ParticleSystem particleSystem;
	public GoEaseType growEaseType = GoEaseType.BackOut;
	public float growDuration;
	public float growScale;
	public float flyDistance;
	public float flyDuration;
	public GoEaseType flyEaseType;
	public float stayDuration = 1.0f;
	public float shrinkDuration = 0.2f;
	public GoEaseType shrinkEaseType = GoEaseType.BackIn;
}
