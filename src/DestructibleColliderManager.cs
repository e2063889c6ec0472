/*
 * Groups a unit's body collider with, for ranged units, one pooled ranged collider per lane, and
 * passes toggling, suspension, sizing and per-frame updates on to all of them. Events from every
 * collider go through one handler and are raised again as OnColliderEvent. Init must run before
 * the other calls. OnUnitRemoval unsubscribes the ranged colliders and returns them to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DestructibleColliderManager : MonoBehaviour
{
	public event Action<IDestructibleController, DestructibleColliderType, DestructibleColliderEventType> OnColliderEvent;

	[SerializeField] private DestructibleColliderController bodyCollider;

	/// <summary>
	/// Holds pooled ranged colliders. Index i matches lane index i, because Init fills it in lane
	/// order.
	/// </summary>
	private List<RangedColliderController> rangedColliderList = new List<RangedColliderController>();

	private IDestructibleController owner;

	public void Init(IDestructibleController owner)
	{
		this.owner = owner;

		bodyCollider.Init(owner);

		// Only a UnitController with a positive Range stat gets ranged colliders. Any other owner
		// keeps only the body collider, so the list stays empty and the loops below do nothing.
		if (owner is UnitController && owner.stats.GetStatValue(DestructibleStatType.Range) > 0)
		{
			int count = LaneManager.instance.laneControllers.Length;
			for (var i = 0; i < count; i++)
			{
				var rangedCollider = PoolManager.instance.GetPoolable<RangedColliderController>();
				rangedCollider.Init((UnitController)owner, LaneManager.instance.laneControllers[i]);

				rangedCollider.colliderController.OnEvent += ColliderEvent;

				rangedColliderList.Add(rangedCollider);
			}
		}
	}

	public void ToggleColliders(bool toggleBool)
	{
		bodyCollider.ToggleCollider(toggleBool);

		int count = rangedColliderList.Count;
		for(int i = 0; i < count; i++)
			rangedColliderList[i].colliderController.ToggleCollider(toggleBool);
	}

	public void ToggleSuspension(bool toggleBool)
	{
		bodyCollider.ToggleSuspension(toggleBool);

		int count = rangedColliderList.Count;
		for(int i = 0; i < count; i++)
			rangedColliderList[i].colliderController.ToggleSuspension(toggleBool);
	}

	public void SetColliderSize(DestructibleColliderType type, float size)
	{
		// The body collider takes the given width unscaled, with height and depth fixed at 4.
		if(bodyCollider.GetColliderType == type)
			bodyCollider.SetSize(new Vector3(size, 4f, 4f));

		int count = rangedColliderList.Count;
		for(int i = 0; i < count; i++)
		{
			if(rangedColliderList[i].colliderController.GetColliderType == type)
			{
				// The collider in the owner's own lane gets the full width and the others get 75
				// percent. The whole vector is then scaled by that lane's factor. For example,
				// with size 2 and the owner in lane 1, lane 1 gets width 2 and the others 1.5,
				// before scaling.
				rangedColliderList[i].colliderController.SetSize(
					new Vector3(owner.laneID == i ? size : size * .75f, 4f, 4f) *
					rangedColliderList[i].laneController.GetLogicalScaleFactor());
			}
		}
	}

	public void ManualUpdate()
	{
		int count = rangedColliderList.Count;
		for(int i = 0; i < count; i++)
			rangedColliderList[i].ManualUpdate();
	}

	public void OnUnitRemoval()
	{
		int count = rangedColliderList.Count;
		for(int i = 0; i < count; i++)
		{
			// Unsubscribing before the collider goes back to the pool stops a reused collider from
			// still reporting through this manager.
			rangedColliderList[i].colliderController.OnEvent -= ColliderEvent;
			rangedColliderList[i].ReturnToPool();
		}

		// Clearing the list keeps later toggles and updates away from colliders that have already
		// gone back to the pool.
		rangedColliderList.Clear();
	}

	private void Start()
	{
		// The body collider is subscribed here, and the ranged colliders are subscribed in Init.
		bodyCollider.OnEvent += ColliderEvent;
	}

	private void OnDestroy()
	{
		bodyCollider.OnEvent -= ColliderEvent;
	}

	private void ColliderEvent(IDestructibleController unit, DestructibleColliderType colliderType, DestructibleColliderEventType eventType)
	{
		OnColliderEvent(unit, colliderType, eventType);
	}
}
