/*
 * Animates a unit's renderer by setting two shader color properties over time in coroutines: one
 * holds the flash tint, the other a shadow color. Init must run before any effect, because it
 * binds the renderer from the unit's active model and every coroutine writes to it. Impact,
 * lane-change and curve-driven flashes all fade back to defaultTintColor, and DoCustomColoring
 * replaces that value once its own fade completes. Two flags keep effects from overlapping: an
 * impact flash is skipped while either flag is set, and lane-change and VFX flashes are skipped
 * only while a VFX flash runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitImpactFlashController : MonoBehaviour
{
    private Renderer targetRenderer;
    public Color flashColor;

    Color laneChangeColor = new Color(0.588f, 0.0f, 1.0f, 1.0f);

    /// <summary>
    /// The resting tint that every flash fades back to.
    /// </summary>
    Color defaultTintColor = Color.black;
    
    /// <summary>
    /// Set during impact and lane-change fades, and blocks ImpactFlash.
    /// </summary>
    bool isFlashing = false;
    /// <summary>
    /// Set during a curve-driven flash, and blocks every other flash effect.
    /// </summary>
    bool isDoingVFXFlash = false;

    UnitController unitController;

    private int flashColorID;
    private int shadowColorID;

    void Awake()
    {
        // Property IDs are cached once, so the per-frame SetColor calls skip string lookups.
        flashColorID = Shader.PropertyToID("_FlashColor");
        shadowColorID = Shader.PropertyToID("_ShadowColor");
    }

    /// <summary>
    /// Resets both flags and the shadow color, so effects start from a known state.
    /// </summary>
    public void Init(UnitController unitController)
    {
        this.unitController = unitController;
        targetRenderer = unitController.modelController.activeModel.mesh;
        isFlashing = false;
        isDoingVFXFlash = false;

        targetRenderer.material.SetColor(shadowColorID, Color.black);
    }

    public void IntroFade()
    {
        StartCoroutine(CoIntroShade());
    }

    public void ExitFade()
    {
        StartCoroutine(CoExitShade());
    }

    IEnumerator CoExitShade()
    {
        float dur = 0.3f;
    
        float t = 0.0f;

        // t advances by deltaTime/dur. At 60 fps with dur 0.3 that is about 18 frames, and t
        // overshoots 1, so the exact final color is set after the loop.
        while (t < 1)
        {
            targetRenderer.material.SetColor(shadowColorID, Color.Lerp(Color.white, Color.black, t));
            t += Time.deltaTime / dur;

            yield return null;
        }

        targetRenderer.material.SetColor(shadowColorID, Color.black);
    }

    IEnumerator CoIntroShade()
    {
        float dur = 0.3f;

        float t = 0.0f;

        targetRenderer.material.SetColor(shadowColorID, Color.black);

        while (t < 1)
        {
            targetRenderer.sharedMaterial.SetColor(shadowColorID, Color.Lerp(Color.black, Color.white, t));
            t += Time.deltaTime / dur;

            yield return null;
        }

        targetRenderer.material.SetColor(shadowColorID, Color.white);
    }


    public void ImpactFlash()
    {
        if (isFlashing || isDoingVFXFlash) return;

        // StartCoroutine cannot run on an inactive GameObject, so both the pooled impact effect
        // and the flash are skipped when inactive.
        if (gameObject.activeInHierarchy)
        {
            FXAttackImpactAbilityController fxImpact = PoolManager.instance.GetPoolable<FXAttackImpactAbilityController>();
            fxImpact.Init(unitController, null, null);

            StartCoroutine(CoFlash());
        }
    }

    IEnumerator CoFlash()
    {
        float duration = 0.15f;

        targetRenderer.material.SetColor(flashColorID, flashColor);

        float t = 0.0f;

        isFlashing = true;

        while (t < 1)
        {
            targetRenderer.material.SetColor(flashColorID, Color.Lerp(flashColor, defaultTintColor, t));
            t += Time.deltaTime / duration;
            yield return null;
        }

        targetRenderer.material.SetColor(flashColorID, defaultTintColor);

        isFlashing = false;
    }

    public void DoCustomColoring(Color newTint, float duration)
    {
        StartCoroutine(ChangeTintColorOverTime(newTint, duration));
    }

    IEnumerator ChangeTintColorOverTime(Color tintColor, float duration)
    {
        float t = 0.0f;

        // The fade starts from the current resting tint, and the target becomes the new resting
        // tint only after it finishes.
        Color col = defaultTintColor;

        while (t < 1)
        {
            col = Color.Lerp(defaultTintColor, tintColor, t);
            targetRenderer.material.SetColor(flashColorID, col);

            // With duration 0, t becomes infinity after the first frame and the loop ends at once.
            t += Time.deltaTime / duration;

            yield return null;
        }

        targetRenderer.material.SetColor(flashColorID, tintColor);
        defaultTintColor = tintColor;
    }

    /// <summary>
    /// change color when changing lanes
    /// </summary>
    public void DoChangeLaneColoring()
    {
        if (isDoingVFXFlash) return;
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(CoLaneChangeColoring());
        }
    }

    IEnumerator CoLaneChangeColoring()
    {
        float duration = 0.25f;

        float t = 0.0f;

        // The fade starts from black rather than defaultTintColor.
        isFlashing = true;

        while (t < 1)
        {
            targetRenderer.material.SetColor(flashColorID, Color.Lerp(Color.black, laneChangeColor, t));
            t += Time.deltaTime / duration;

            yield return null;
        }

        t = 0.0f;

        // Holds the peak color for 0.15 s between the two 0.25 s fades.
        yield return new WaitForSeconds(0.15f);

        while (t < 1)
        {
            targetRenderer.material.SetColor(flashColorID, Color.Lerp(laneChangeColor, defaultTintColor, t));
            t += Time.deltaTime / duration;

            yield return null;
        }

        targetRenderer.material.SetColor(flashColorID, defaultTintColor);

        isFlashing = false;

        yield return null;
    }

    /// <summary>
    ///     Plays a single color flash with animated curve
    /// </summary>
    public void DoVFXFlash(Color color, float duration, AnimationCurve curve = null)
    {
        if (targetRenderer == null) return;
        if (targetRenderer.material == null) return;

        // Without a curve, the call does nothing.
        if (curve != null)
        {
            if (!isDoingVFXFlash)
            {
                StartCoroutine(DoAnimatedFlash(color, duration, curve));
            }
        }
    }

    IEnumerator DoAnimatedFlash(Color color, float duration, AnimationCurve curve)
    {
        float t = 0.0f;

        isDoingVFXFlash = true;

        while (t < 1)
        {
            // A curve value of 0 shows the full flash color, and 1 shows the resting tint. For
            // example, 0.5 gives an even blend.
            float ColorMult = curve.Evaluate(t);
            Color targetColor = Color.Lerp(color, defaultTintColor, ColorMult);
            targetRenderer.material.SetColor(flashColorID, targetColor);
            t += Time.deltaTime / duration;
            yield return null;
        }

        targetRenderer.material.SetColor(flashColorID, defaultTintColor);
        isDoingVFXFlash = false;
    }

    IEnumerator FlipVFXFlash(float delay)
    {
        yield return new WaitForSeconds(delay);

        isDoingVFXFlash = !isDoingVFXFlash;
    }

    public void SetCustomColor(Color color, bool isAdditive)
    {
        // Additive writes the flash property and otherwise the shadow property. The value lasts
        // until a later effect overwrites it.
        if (isAdditive)
        {
            targetRenderer.material.SetColor(flashColorID, color);
        }
        else
        {
            targetRenderer.material.SetColor(shadowColorID, color);
        }
    }
}
