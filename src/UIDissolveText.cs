/*
 * Plays a one-shot dissolve-and-tint effect on a UI Text, chosen by a damage value. At play start
 * the Text gets its own copy of its material. ModifyMesh stores each vertex's normalized rect
 * position in uv1 for the shader. DoDissolveEffect picks one serialized settings entry. It then
 * starts coroutines that animate the dissolve amount, an optional scroll vector and the text color
 * over that entry's duration, all reading the shared currentSettings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (RectTransform))]
[RequireComponent(typeof (Text))]
public class UIDissolveText : BaseMeshEffect
{
    /// <summary>
    /// These are the shader property names the coroutines write, so the Text's material must expose
    /// them.
    /// </summary>
    private const string strDisAmt = "_DissolveAmount", strScroll = "_ScrollSpeed";


    private RectTransform rt;
    private Text text;
    private Material renderMat, orgMat;

    [SerializeField]
    private DissolveSettings[] settings;

    private int idxCurrentSettings;
    private DissolveSettings currentSettings;


    [System.Serializable]
    class DissolveSettings {
        public int limit;
        public AnimationCurve dissolveCurve, colorLerpCurve;
        public Gradient colorGradient;
        public float effectDuration = 1;
        [Tooltip("if this is higher than 0, the dissolve effect will have a scroll component to it as well.")]
        public float scrollSpeed = 4;
    }

    //==========================================
    //              BASE METHODS :
    //==========================================
    protected override void Awake() {
        base.Awake();


        rt = GetComponent<RectTransform>();
        text = GetComponent<Text>();

        if (rt == null || text == null) {
            Debug.LogWarning("missing RectTransform or Text, disabling UIDissolveText.cs", gameObject);
            enabled = false;
        }
    }

    protected override void Start() {
        if (!Application.isPlaying)
            return;

        // The original material is kept so OnDestroy can put it back, and a copy is drawn instead
        // so the property writes below affect only this Text.
        orgMat = text.material;
        renderMat = new Material(text.material);
        renderMat.name = "RuntimeMaterial";
        text.material = renderMat;
        text.material.renderQueue = 20000;
    }

    protected override void OnDestroy() {
        if (!Application.isPlaying)
            return;

        text.material = orgMat;
        base.OnDestroy();
    }

    public override void ModifyMesh(VertexHelper vh) {
        for (int i = 0; i < vh.currentVertCount; i++) {
            UIVertex vertex = new UIVertex();
            vh.PopulateUIVertex(ref vertex, i);

            // Adding the pivot offset moves the origin to the rect's bottom-left corner, and
            // dividing by size gives 0 to 1 across the rect: with width 200 and pivot x 0.5, x =
            // -100 gives 0 and x = 100 gives 1.
            vertex.uv1 = new Vector2(
                (vertex.position.x + rt.pivot.x * rt.rect.width) / rt.rect.width,
                (vertex.position.y + rt.pivot.y * rt.rect.height) / rt.rect.height
                );

            vh.SetUIVertex(vertex, i);
        }
    }


    //==========================================
    //              PRIVATE METHODS :
    //==========================================

    public void DoDissolveEffect(int damage) {
        idxCurrentSettings = 0;
        // Walking backwards leaves the index at the first entry, in array order, whose limit is at
        // most the absolute damage, or at 0 if none qualifies; with limits 50, 10, 0 and damage
        // -30 it ends on index 1.
        for (int i = settings.Length - 1; i >= 0; i--) {
            if (Mathf.Abs(damage)>=settings[i].limit)
                idxCurrentSettings = i;
        }

        currentSettings = settings[idxCurrentSettings];

        StartCoroutine(CoDissolve());
        if (Mathf.Abs(currentSettings.scrollSpeed) >= 0.01f)
            StartCoroutine(CoScroll());

        StartCoroutine(CoTint());
    }

    IEnumerator CoDissolve() {
        float t = 0;
        while (t <= 1) {
            text.material.SetFloat(strDisAmt, currentSettings.dissolveCurve.Evaluate(t));
            // t reaches 1 after effectDuration seconds, so a 2 second duration at 60 fps takes
            // about 120 frames.
            t += Time.deltaTime / currentSettings.effectDuration;
            yield return null;
        }
    }

    IEnumerator CoScroll() {
        // This counts down in seconds rather than 0 to 1, then zeroes the scroll so the text stops
        // moving when the effect ends.
        float t = currentSettings.effectDuration;
        text.material.SetVector(strScroll, new Vector4(0, -currentSettings.scrollSpeed, 0, 0));

        while (t >= 0) {
            t -= Time.deltaTime;
            yield return null;
        }

        text.material.SetVector(strScroll, Vector4.zero);
    }

    IEnumerator CoTint() {
        float t = 0;
        while (t <= 1) {
            text.color = currentSettings.colorGradient.Evaluate(t);
            t += Time.deltaTime / currentSettings.effectDuration;
            yield return null;
        }
    }
}
