/*
 * Keeps a pooled rigidbody with a unit's collider moving along a lane at the position the lane
 * reports for that unit. Init must run before ManualUpdate, since it stores the unit and lane that
 * ManualUpdate reads each step. ResetPoolable disables the collider and clears both references
 * when the object returns to the pool.
 */
using UnityEngine;

public class RangedColliderController : Poolable {

    public DestructibleColliderController colliderController{get;private set;}

    //set in initialize
    UnitController unitController;
    //used for the unitController to get moved the same amount every frame
    public LaneController laneController{get;private set;}
    
    public void Init(UnitController unitController,LaneController laneController){
        
        colliderController.Init(unitController);

        this.laneController = laneController;
        this.unitController = unitController;
        // The position is set directly rather than with MovePosition, so a reused pooled object
        // starts at the lane point instead of moving there from its old spot.
        rigidbody.position =  laneController.GetLanePosition(unitController.laneT,unitController.player.isLocalPlayer);

    }
    
    public void ManualUpdate(){
        rigidbody.MovePosition(laneController.GetLanePosition(unitController.laneT,unitController.player.isLocalPlayer));
    }
    

    public override void ResetPoolable ()
    {
        colliderController.ToggleCollider(false);
        laneController = null;
        unitController = null;
    }

    /// <summary>
    /// The collider component is cached here, so it must already exist when Init calls it.
    /// </summary>
    private void Awake ()
    {
        colliderController = GetComponent<DestructibleColliderController>();
    }
}
