// Stand-in for UnityEngine.LayerMask (Unity engine): the layer names of the project settings:
// Unity's built-in layers plus the game's own ("DestructibleUnit").
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        /// <summary>The mask's bits, one per layer; a physics query takes it as its layer mask.</summary>
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "DestructibleUnit";
        }

        // -1 for a name the project does not define.
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
    }
}
