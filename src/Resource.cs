/*
 * Maps a component type to the Resources folder of its prefab and loads the prefab from there. The
 * folder is found by walking up the type's inheritance chain to the first type registered in the
 * path table. The file name is the given prefab name, or the type's own name when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static UIController.GlobalModuleManager;
using static UIController.OtherPopUpManager;
using static UIController.ScreenManager;
using static UIController.SlideInManager;
using static UIController;
using UnityEngine;

public class Resource {
    //All Prefab paths are stored and matched by their base Type
    private static readonly Dictionary<Type, string> typePathDictionary = new Dictionary<Type, string>
        {
            { typeof(UIScreen), "Seltalio/Prefabs/Screens/" },
            {typeof(UIModule), "Seltalio/Prefabs/modules/"},
            {typeof(GlobalUIModule), "Seltalio/Prefabs/globalmodules/"},
            {typeof(Popup), "Seltalio/Prefabs/OtherPopups/"},
            {typeof(UISlideIn), "Seltalio/Prefabs/SlideIns/"},
            {typeof(UIController), "Seltalio/Prefabs/"},
            {typeof(MysteryBoxItem), "Seltalio/Prefabs/BuildingBlocks/mysteryboxRewards/"},
            {typeof(UIOrbIconController), "Core/UI/Orbs/"},
            { typeof(SkillIcons), "Seltalio/Prefabs/BuildingBlocks/" },
            { typeof(UiSplash), "Seltalio/Prefabs/UISplashes/" }
        };

    public static string SpellOrbControllerSubFolder = "Spell/Standard";
    public static string AncientOrbControllerSubFolder = "Units/Ancients";

    /// <summary>
    /// The walk starts with the type itself, so a registered type matches directly and otherwise
    /// its nearest registered ancestor wins. It returns null once the chain passes object without a
    /// match.
    /// </summary>
    private static Type CheckBaseClassRecursive(Type type, ICollection<Type> collection)
    {
        if (type == null || collection.Contains(type))
        {
            return type;
        }
        else
        {
            return CheckBaseClassRecursive(type.BaseType, collection);
        }
    }

    public static GameObject LoadPrefabForType<T>(string prefabName = null) where T : Component
    {
        return LoadPrefabForType(typeof(T), prefabName);
    }

    public static GameObject LoadPrefabForType(Type objectType, string prefabName = null)
    {
        StringBuilder prefabPath = new StringBuilder();

        // For example, FrontScreen is not a key but its base UIScreen is, so the path starts with
        // the screens folder.
        Type baseType = CheckBaseClassRecursive(objectType, typePathDictionary.Keys);
        if (baseType != null)
        {
            prefabPath.Append(typePathDictionary[baseType]);
        }
        else
        {
            // A type with no registered ancestor throws rather than loading from a path with no
            // folder.
            throw new ArgumentException("Unknown resource type for " + objectType.Name);
        }

        // With no name given the file is named after the concrete type, so a UIScreen subclass
        // FrontScreen loads "Seltalio/Prefabs/Screens/FrontScreen".
        if (string.IsNullOrEmpty(prefabName))
        {
            prefabPath.Append(objectType.Name);
        }
        else
        {
            prefabPath.Append(prefabName);
        }

        // Resources.Load returns null when no GameObject exists at the built path.
        return Resources.Load<GameObject>(prefabPath.ToString());
    }
}
