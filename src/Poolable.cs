/*
 * The base class for pooled objects. Each object remembers its pool, which must be set through
 * SetGameObjectPool before ReturnToPool. Returning stops pending Invokes and coroutines, puts the
 * object back into its pool and raises OnReturnedToPool.
 */
using UnityEngine;

public abstract class Poolable : MonoBehaviour
{
	public delegate void PoolableEventHandler(Poolable poolable);
	public event PoolableEventHandler OnReturnedToPool;

	[HideInInspector]
	public new Transform transform;

	[HideInInspector]
	public new Rigidbody rigidbody;

	public bool isInPool { get; set; }
	public Vector3 poolPosition { get; set; }

	private GameObjectPoolController gameObjectPool;

	public void SetGameObjectPool(GameObjectPoolController gameObjectPool)
	{
		this.gameObjectPool = gameObjectPool;
	}

	public virtual void OnGetFromPool()
	{ }

	public virtual void ResetPoolable()
	{ }

	public virtual void ReturnToPool()
	{
		CancelInvoke();
		StopAllCoroutines();

		// When isInPool is already true, a repeat return skips both the put-back and the event.
		// Nothing here sets the flag.
		if(!isInPool)
		{
			gameObjectPool.PutBackPoolable(this);
			if(OnReturnedToPool != null)
				OnReturnedToPool(this);
		}
	}
}
