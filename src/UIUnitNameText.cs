using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled name label; follower is assigned in Start, so Show needs Start to have run first.
/// </summary>
public class UIUnitNameText : Poolable
{

    private Text text;
    private UnitController unitController;

    public uGUIFollowGameObject follower;

    void Start()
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
        follower.SetObjectToFollow(null, Vector3.zero);
        ReturnToPool();
    }


}
