/*
 * Relays trigger contacts between pairs of these colliders as OnEvent notifications carrying the
 * other collider's owner, this collider's type, and whether it was an enter or an exit. Contacts
 * with Range-type colliders are ignored. While suspended, entries are queued without duplicates.
 * Lifting suspension raises Enter for each queued collider and empties the queue. Init must set
 * the owner that other controllers report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DestructibleColliderController : MonoBehaviour
{
	[SerializeField]
    private DestructibleColliderType colliderType;

	private bool isSuspended;

	/// <summary>
	/// Colliders that entered during suspension and have not left since; ProcessQueue replays them
	/// as Enter.
	/// </summary>
	private List<DestructibleColliderController> colliderQueue = new List<DestructibleColliderController>();

	public IDestructibleController owner
	{
		get;
		private set;
	}

	public DestructibleColliderType GetColliderType
	{
		get
		{
			return this.colliderType;
		}
	}

	public event Action<IDestructibleController, DestructibleColliderType, DestructibleColliderEventType> OnEvent;

	public void ToggleCollider(bool toggleBool)
	{
		base.GetComponent<Collider>().enabled = toggleBool;
	}

	public void ToggleSuspension(bool toggleBool)
	{
		this.isSuspended = toggleBool;
		if (!this.isSuspended)
		{
			this.ProcessQueue();
		}
	}

	/// <summary>
	/// A zero size also disables the collider: for example, (0,0,0) has magnitude 0 and turns it
	/// off, while (1,0,0) leaves it on.
	/// </summary>
	public void SetSize(Vector3 size)
	{
		base.GetComponent<BoxCollider>().size = size;
		base.GetComponent<Collider>().enabled = (size.magnitude > 0f);
	}

	public void Init(IDestructibleController owner)
	{
		this.owner = owner;
	}

	private void OnTriggerEnter(Collider hit)
	{
		DestructibleColliderController component  = hit.GetComponent<DestructibleColliderController>();
		if (component == null)
		{
			return;
		}
		if (!this.isSuspended)
		{
			this.TriggerEvent(component, DestructibleColliderEventType.Enter);
		}
		else if (component != null && !this.colliderQueue.Contains(component))
		{
			this.colliderQueue.Add(component);
		}
	}

	/// <summary>
	/// A collider leaving during suspension only loses its queued entry; no Exit is raised for it.
	/// </summary>
	private void OnTriggerExit(Collider hit)
	{
		DestructibleColliderController component = hit.GetComponent<DestructibleColliderController>();
		if (component == null)
		{
			return;
		}
		if (!this.isSuspended)
		{
			this.TriggerEvent(component, DestructibleColliderEventType.Exit);
		}
		else if (component != null && this.colliderQueue.Contains(component))
		{
			this.colliderQueue.Remove(component);
		}
	}

	/// <summary>
	/// The event reports the other collider's owner but this collider's own type, so the receiver
	/// learns which of its colliders was touched.
	/// </summary>
	private void TriggerEvent(DestructibleColliderController destructibleCollider, DestructibleColliderEventType eventType)
	{
		if (destructibleCollider.GetColliderType != DestructibleColliderType.Range)
		{
			this.OnEvent(destructibleCollider.owner, this.colliderType, eventType);
		}
	}

	private void ProcessQueue()
	{
		for (int i = 0; i < this.colliderQueue.Count; i++)
		{
			this.TriggerEvent(this.colliderQueue[i], DestructibleColliderEventType.Enter);
		}
		this.colliderQueue.Clear();
	}
}
