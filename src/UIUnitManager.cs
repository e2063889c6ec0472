/*
 * Scene singleton that hands out pooled unit overlays and name labels and keeps lists of the ones
 * in use. Those lists let LateUpdate move every follower after units have moved for the frame. The
 * dot and effect pools are public for the HP dot classes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnitManager : Singleton<UIUnitManager>
{
    [SerializeField] private GameObjectPoolController uiUnitPool = default;
    [SerializeField] private GameObjectPoolController uiNamePool = default;

    public GameObjectPoolController uiDotPool = null;
    public GameObjectPoolController uiDotEffectPool = null;

    private List<UIUnitController> uiUnitList = new List<UIUnitController>();
    private List<UIUnitNameText> uiNameList = new List<UIUnitNameText>(); 

    public UIUnitNameText ShowName(UnitController unitController)
    {
        var nameText = (UIUnitNameText) uiNamePool.GetPoolable();
        nameText.Show(unitController);
        uiNameList.Add(nameText);

        return nameText;
    }

    public void HideName(UIUnitNameText nameText)
    {
        if(nameText != null)
        {
            nameText.Hide();
            uiNameList.Remove(nameText);
        }
    }
    
    public UIUnitController Subscribe(UnitController unitController)
    {
        var uiUnitController = (UIUnitController) uiUnitPool.GetPoolable();
        uiUnitController.Init(unitController);

        uiUnitList.Add(uiUnitController);

        return uiUnitController;
    }

    /// <summary>
    /// Removes the first overlay bound to this unit; if none is found it logs an error and returns.
    /// </summary>
    public void Unsubscribe(UnitController unitController)
    {
        var index = -1;
        for(int i = 0; i<uiUnitList.Count; i++)
        {
            if(uiUnitList[i].unitController == unitController)
            {
                index = i;
                break;
            }
        }

        if(index == -1)
        {
            "Cannot find UI Unit Controller!".LogError();
            return;
        }

        uiUnitList[index].ReturnToPool();
        uiUnitList.RemoveAt(index); 
    }

    /// <summary>
    /// Followers are updated manually here, once per frame, after normal updates.
    /// </summary>
    void LateUpdate()
    {
        for(int i = 0; i<uiUnitList.Count; i++)
        {
            uiUnitList[i].followGameObject.ManualUpdate();
        }

        for(int i = 0; i<uiNameList.Count; i++)
        {
            uiNameList[i].follower.ManualUpdate();
        }
    }
}
