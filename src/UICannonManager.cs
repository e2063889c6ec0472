using UnityEngine;

/// <summary>
/// The cross-hairs over the lanes' cannons, one a lane (by lane ID), shown while a cannon spell is
/// dragged over that lane.
/// </summary>
public class UICannonManager : MonoBehaviour
{
    [SerializeField]
    private uGUIFollowGameObject[] crosshairs;

    public void ToggleCrosshairs(bool toggleBool, int laneID)
    {
        uGUIFollowGameObject crosshair = crosshairs[laneID];
        crosshair.gameObject.SetActive(toggleBool);
        if (toggleBool)
        {
            crosshair.SetObjectToFollow(Singleton<CannonManager>.instance.GetCannon((byte)laneID).transform, Vector3.zero);
            crosshair.ManualUpdate();
        }
    }

    void LateUpdate()
    {
        for (int i = 0; i < crosshairs.Length; i++)
        {
            if (crosshairs[i].gameObject.activeSelf)
                crosshairs[i].ManualUpdate();
        }
    }
}
