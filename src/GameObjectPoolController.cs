using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of one Poolable template. Copies are made from the template when the pool is
/// empty; a returned copy is parked at its pool position, switched off and kept for the next get.
/// One copy is made when the pool starts and lives one frame before it is put away, so that a copy
/// handed out has run its Start, where effects set themselves up.
/// </summary>
public class GameObjectPoolController : MonoBehaviour
{
    /// <summary>
    /// Set in the scene for pools that start on their own; Init sets it at run time.
    /// </summary>
    [SerializeField]
    private Poolable template;

    private readonly List<Poolable> pool = new List<Poolable>();

    public bool isInitialized { get; private set; }

    public bool IsPoolEmpty { get { return pool.Count == 0; } }

    /// <summary>
    /// A template that lives in the scene (isSceneObject) is switched off, so it never plays
    /// itself; its copies are switched on as they are handed out.
    /// </summary>
    public void Init(Poolable template, bool isSceneObject)
    {
        this.template = template;
        if (isSceneObject)
        {
            template.gameObject.SetActive(false);
        }
        isInitialized = true;
        StartCoroutine(Prewarm());
    }

    private IEnumerator Prewarm()
    {
        Poolable poolable = Create();
        poolable.isInPool = true;
        poolable.gameObject.SetActive(true);
        yield return null;
        if (poolable && !pool.Contains(poolable))
        {
            PutBackPoolable(poolable);
        }
    }

    private Poolable Create()
    {
        Poolable poolable = Instantiate(template, transform.position, Quaternion.identity) as Poolable;
        poolable.transform = poolable.gameObject.transform;
        poolable.rigidbody = poolable.GetComponent<Rigidbody>();
        poolable.transform.parent = transform;
        poolable.poolPosition = transform.position;
        poolable.SetGameObjectPool(this);
        return poolable;
    }

    public bool IsPoolable<T>() where T : Poolable
    {
        return IsPoolable(typeof(T));
    }

    public bool IsPoolable(Type type)
    {
        return template != null && type.IsInstanceOfType(template);
    }

    public Poolable GetPoolable()
    {
        Poolable poolable;
        if (pool.Count > 0)
        {
            poolable = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            poolable = Create();
        }

        poolable.isInPool = false;
        poolable.gameObject.SetActive(true);
        poolable.OnGetFromPool();
        return poolable;
    }

    public void PutBackPoolable(Poolable poolable)
    {
        poolable.isInPool = true;
        poolable.transform.position = poolable.poolPosition;
        poolable.gameObject.SetActive(false);
        pool.Add(poolable);
    }

    private void Awake()
    {
        if (template != null)
        {
            Init(template, true);
        }
    }
}
