/*
 * One carousel slot. Init stores the titan and its starting skin, then has the child model
 * controller load the mesh followed by the skin. ResetSkin reapplies the starting skin with a
 * lighter effect, and ManualUpdate moves the platform based on the slot's x offset from the row
 * origin.
 */
using System;
using UnityEngine;

public class TitanSelectorSlotController : MonoBehaviour
    {
    
    [SerializeField]
    Transform platformTransform;
    [SerializeField]
    Vector3 platformOffset;
    [SerializeField]
    float platformTweenTime;
    public TSModelController modelController { get; private set; }
    public TitanSkinData startingSkin;
    public TitanData titanData { get; private set; }
    public Action OnCelebrate;

    public void Init(TitanData titanData, TitanSkinData startingSkinData, Action OnCelebrate)
    {
        this.titanData = titanData;
        this.startingSkin = startingSkinData;
        this.OnCelebrate = OnCelebrate;
        modelController = GetComponentInChildren<TSModelController>();
        modelController.Init(titanData);
        // This runs while the mesh is still loading, so the skin is only stored now and applied
        // once CoLoadMesh finishes.
        modelController.LoadTexture(startingSkinData);
    }

    public void ResetSkin()
    {
        modelController.LoadTexture(startingSkin, SkinChangeVFXIntensity.FlashColorOnly);
    }

    public void ManualUpdate()
    {
        // Example: x 8 puts the platform at y -1, z 4.5; at x 0 it sits at (0, 0, -3.5).
        float x = transform.parent.localPosition.x + transform.localPosition.x;
        platformTransform.localPosition = new Vector3(0, -Mathf.Abs(x / 8), (-3.5f) + Mathf.Abs(x));
    }

}
