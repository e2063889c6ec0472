/*
 * Collects the pool controllers among its children once in Awake. It hands out an object from the
 * first pool that accepts the requested type, and logs an error and returns null when no pool
 * does.
 */
using UnityEngine;
using System;

public class PoolManager : Singleton<PoolManager>
{
	private GameObjectPoolController[] pools;

	private void Awake()
	{
		pools = GetComponentsInChildren<GameObjectPoolController>();
	}

	public T GetPoolable<T>() where T : Poolable
	{
		int poolCount = pools.Length;
		for(int i = 0; i < poolCount; i++)
		{
			// Pools are searched in child order, so when two pools accept the same type, the
			// earlier one is used.
			if(pools[i].IsPoolable<T>())
				return (T)pools[i].GetPoolable();
		}

		("Cannot return poolable for: " + typeof(T).Name).LogError();
		return null;
	}

	public Poolable GetPoolable(Type type)
	{
		int poolCount = pools.Length;
		for(int i = 0; i < poolCount; i++)
		{
			if(pools[i].IsPoolable(type))
				return pools[i].GetPoolable();
		}

		("Cannot return poolable for: " + type.Name).LogError();
		return null;
	}
}
