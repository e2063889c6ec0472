/*
 * Shows a unit's reference name over it; the manager's ShowName calls Show and its HideName calls
 * Hide, which detaches the follower before pooling.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled name label; follower and text are found in Awake, before Show.
/// </summary>
public class UIUnitNameText : Poolable
{

    private Text text;
    private UnitController unitController;

    public uGUIFollowGameObject follower;

    void Awake()
    {
        follower = GetComponent<uGUIFollowGameObject>();
        text = GetComponentInChildren<Text>();
        text.text = string.Empty;
    }

    public void Show( UnitController unitController )
    {
        this.unitController = unitController;
        text.text = this.unitController.unitReferenceName;

        follower.SetObjectToFollow(unitController.transform, Vector3.zero);
    }

    public void Hide()
    {
        // Detaching before pooling keeps a reused label from tracking the old unit.
        follower.SetObjectToFollow(null, Vector3.zero);
        ReturnToPool();
    }


}
