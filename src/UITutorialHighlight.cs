/*
 * Tutorial overlay that moves chosen objects under its own panel and adds indicator children for
 * the given targets. Show first restores whatever an earlier call moved, records each object's
 * original parent and sibling index, and then reparents it with this object's layer. Clean undoes
 * the moves and destroys the indicators, and both Show and Hide call it.
 */
using System.Collections.Generic;
using static UIController;
using UnityEngine;
using static UIController.GlobalModuleManager;
using static UIController.UIObjectsGenerator;
using UIAnimation;

[RequireComponent(typeof(UIPanel))]
public class UITutorialHighlight : GlobalUIModule
{
    [SerializeField]
    private GameObject _indicatorPrefab;

    private List<ObjectToShow> _objectsToShow = new List<ObjectToShow>();
    private List<HighlightIndicator> _indicators = new List<HighlightIndicator>();

    public void Show(Transform[] objectsToShow, params HighlightIndicator.IndicatorData[] objectsToIndicate)
    {
        Clean();
        base.Show(null);

        Transform parent = transform;
        GameObject parentGO = gameObject;
        // bring up shown objects
        foreach (var o in objectsToShow)
        {
            if (o != null)
            {
                _objectsToShow.Add(new ObjectToShow
                {
                    objectToShow = o,
                    objectOriginalParent = o.parent,
                    objectSiblingIndex = o.GetSiblingIndex()
                });

                SetParent(o, parent, parentGO.layer);
            }
        }

        // indicate objects we want to
        foreach (var obj in objectsToIndicate)
        {
            // Targets without a transform are skipped and get no indicator.
            if (obj != null && obj.indicatedTransform != null)
            {
                var indicator = NGUITools.AddChild(gameObject, _indicatorPrefab).GetComponent<HighlightIndicator>();
                indicator.Set(obj);
                _indicators.Add(indicator);
            }
        }
    }

    /// <summary>
    /// Sets the layer on the child and every descendant. A widget is taken off its panel before its
    /// parent changes and given a panel again afterwards.
    /// </summary>
    private void SetParent(Transform child, Transform parent, int layer)
    {
        // set layer
        var childGameObject = child.gameObject;
        childGameObject.layer = layer;

        // set parent
        var uiWidget = childGameObject.GetComponent<UIWidget>();
        if (uiWidget != null)
        {
            uiWidget.RemoveFromPanel();
            child.parent = parent;
            uiWidget.CreatePanel();
        }
        else
        {
            child.parent = parent;
        }

        // go deeper
        foreach (Transform subChild in child)
        {
            // Passing child as the parent leaves the hierarchy below unchanged; the recursion only
            // refreshes layers and widget panels.
            SetParent(subChild, child, layer);
        }
    }

    public override void Hide()
    {
        base.Hide();
        Clean();
    }

    private void Clean()
    {
        foreach (ObjectToShow oldObject in _objectsToShow)
        {
            // The restored layer is the original parent's current layer, not a saved copy of the
            // object's own earlier layer.
            SetParent(oldObject.objectToShow, oldObject.objectOriginalParent, oldObject.objectOriginalParent.gameObject.layer);
            // The order matters: the sibling index is applied after reparenting, because moving
            // the object under a new parent resets its position among siblings.
            oldObject.objectToShow.SetSiblingIndex(oldObject.objectSiblingIndex);
        }
        _objectsToShow.Clear();
        foreach (var indicator in _indicators)
        {
            Destroy(indicator.gameObject);
        }
        _indicators.Clear();
    }

    public override void OnBackPressed(bool removeFromStack)
    {
        // do not remove from Stack because it will be removed by PopupManager
        base.OnBackPressed(false);
    }

    private class ObjectToShow
    {
        public Transform objectToShow;
        public Transform objectOriginalParent;
        public int objectSiblingIndex;
    }
}
