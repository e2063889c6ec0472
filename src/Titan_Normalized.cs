/*
 * Builds a display copy of a titan under a given parent: a wrapper object holding a scaled and
 * rotated holder, into which the titan prefab is loaded asynchronously. Because loading finishes
 * later, the skin, animation and data properties stay null until the callback receives the
 * finished Titan_Normalized. Callers should therefore use only that callback's argument.
 */
using System;
using UnityEngine;
using static UIMappings;

public class Titan_Normalized : MonoBehaviour
{
    public TitanSkinController SkinController
    {
        get;
        private set;
    }

    public TitanAnimationController AnimationController
    {
        get;
        private set;
    }

    public TitanData TitanData
    {
        get;
        private set;
    }

    public static void CreateNormalizedTitan(TitanData titanData, GameObject parent, Action<Titan_Normalized> callback)
    {
        Titan_Normalized normalizedTitan = NGUITools.AddChild(parent).AddComponent<Titan_Normalized>();
        normalizedTitan.gameObject.name = titanData.referenceName + "_Normalized";

        Transform titanHolder = NGUITools.AddChild(normalizedTitan.gameObject).transform;
        titanHolder.gameObject.name = "holder";

        // Scale and rotation go on the holder rather than the prefab, so the prefab instance keeps
        // its own transform inside this normalized frame.
        titanHolder.localScale = titanData.normalizedlScale;
        titanHolder.localRotation = Quaternion.Euler(titanData.normalizedRotation);

        KAssetManager.GetAssets(manager =>
            {
                manager.GetTitanPrefabAsync(titanData, titanPrefab =>
                    {
                        normalizedTitan.SkinController = NGUITools.AddChild(titanHolder.gameObject, titanPrefab.gameObject)
                            .GetComponent<TitanSkinController>();

                        normalizedTitan.TitanData = titanData;

                        if (parent != null)
                        {
                            // Copies the parent's layer to the prefab instance and all its
                            // children so it renders on the same layer as the parent.
                            normalizedTitan.SkinController.gameObject.SetLayerRecursively(parent.gameObject.layer);
                        }


                        normalizedTitan.AnimationController = normalizedTitan.SkinController
                            .GetComponent<TitanAnimationController>();

                        normalizedTitan.AnimationController.Init(titanData.ID);

                        callback.SafeInvoke(normalizedTitan);
                    });
            });
    }
}
