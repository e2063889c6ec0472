/*
 * Locates the cannon tower pivots on an island model and prepares the model for play. Init hides
 * any renderers on the pivots and mirrors the local player's island horizontally.
 */
using UnityEngine;

public class IslandModelController : BaseModelController 
{
    public Transform[] towerPivots;

    void Awake()
    {
        // When the pivots are not assigned in the inspector, it looks them up by their fixed child
        // paths for top, middle and bottom. A missing child yields null.
        if (this.towerPivots.Length < 1 || this.towerPivots[0] == null)
        {
            this.towerPivots = new Transform[3];
            string s = "island/island_geo_GRP/";
            this.towerPivots[0] = this.transform.Find(s + "cannonpivot_top");
            this.towerPivots[1] = this.transform.Find(s + "cannonpivot_middle");
            this.towerPivots[2] = this.transform.Find(s + "cannonpivot_bottom");
        }
    }

    private void HidePivotGizmos()
    {
        for (int i = 0; i < this.towerPivots.Length; i++)
        {
            Renderer renderer = this.towerPivots[i].GetComponent<Renderer>();
            if (renderer)
            {
                renderer.enabled = false;
            }
        }
    }

	public override void Init (PlayerGameSettings settings)
	{
        this.HidePivotGizmos();

        if (settings.isLocalPlayer)
        {
            // Negative x scale flips the local island so it faces the opponent.
            this.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
	}
}
