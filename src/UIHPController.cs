using UnityEngine;
using System.Collections;

/// <summary>
/// One health dot with an optional shield sprite, placed and removed with tweens.
/// </summary>
public class UIHPController : MonoBehaviour
{
    [HideInInspector]
    /// <summary>
    /// Transform of UIHP
    /// </summary>
    public new Transform transform;
    /// <summary>
    /// UISpirte of dot
    /// </summary>
    [SerializeField]
    UISprite spriteDot;

    /// <summary>
    /// UISpirte of shield
    /// </summary>
    [SerializeField]
    UISprite spriteShield;
    /// <summary>
    /// Transform of UIsprite
    /// </summary>
    Transform spriteTransform;

    bool isRemoving;
    float removeDelay;


    /// <summary>
    /// To show and disable UISprite
    /// </summary>
    /// <param name="toggleBool"> To show? :to hide? </param>
    public void ToggleSprite(bool toggleBool)
    {
        // While the remove animation runs, hide calls are ignored so the fade can finish; a show
        // call still stops it.
        if (!toggleBool && isRemoving)
            return;
        // Stopping by name works only because CoRemoveEffect was started by name.
        StopCoroutine("CoRemoveEffect");
        isRemoving = false;
        spriteDot.enabled = toggleBool;
        if (!toggleBool)
        {
            spriteShield.enabled = false;
        }
    }
    /// <summary>
    /// To show and disable UISprite of armor
    /// </summary>
    /// <param name="toggleBool"> To show? :to hide? </param>
    public void ToggleArmorSprite(bool toggleBool)
    {
        spriteShield.enabled = toggleBool;
    }

    /// <summary>
    /// To set dot auto alpha to the inputted color
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color color)
    {
        spriteDot.color = color;
    }

    /// <summary>
    /// To set position of UIHP
    /// </summary>
    /// <param name="position"></param>
    /// <param name="isTween"></param>
    public void SetPosition(Vector3 position, bool isTween)
    {
        // Kills earlier tweens so a new position is not overridden by an older moving tween.
        Go.killAllTweensWithTarget(transform);
        if (!isTween)
        {
            transform.localPosition = position;
        }
        else
        {
            Go.to(transform, 0.3f, new GoTweenConfig().localPosition(position, false));
        }
    }

    public void BounchEffect(float delay, Color newColor)
    {
    }

    public void ShakeEffect()
    {
    }

    /// <summary>
    /// Removes the effect.
    /// </summary>
    public void RemoveEffect(float delay)
    {
        removeDelay = delay;
        StartCoroutine("CoRemoveEffect");
    }

    void Awake()
    {
        transform = gameObject.transform;
        // Replaces the serialized dot with the first UISprite found among this object and its
        // children.
        spriteDot = GetComponentInChildren<UISprite>();
        spriteTransform = spriteDot.gameObject.transform;
    }

    void KillSpriteTweens()
    {
        Go.killAllTweensWithTarget(spriteTransform);
        Go.killAllTweensWithTarget(spriteDot);
        // Resets the sprite's offset and scale so the fade starts from its rest pose.
        spriteTransform.localPosition = Vector3.zero;
        spriteTransform.localScale = Vector3.one;
    }

    IEnumerator CoRemoveEffect()
    {
        isRemoving = true;
        yield return new WaitForSeconds(removeDelay);
        KillSpriteTweens();
        Go.to(spriteDot, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0), false));
        Go.to(spriteTransform, 0.3f,
            new GoTweenConfig().localPosition((Vector3.down * 10.0f), true));

        yield return new WaitForSeconds(0.3f);
        // The dot is disabled and its alpha stays 0; showing it again needs SetColor to make it
        // visible.
        spriteDot.enabled = false;
        isRemoving = false;
    }
}

public class TextParams
{
    public bool useBestFit = false;

    public int minSize = 10;

    public int maxSize = 18;
}
