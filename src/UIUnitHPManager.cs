/*
 * Keeps one pooled dot per hit point under this transform. SetHP queues the new values and starts
 * a coroutine that reads the head of the queue. The coroutine adds or removes dots to match the
 * current HP, recolours every dot, and dequeues the entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;

public class UIUnitHPManager : MonoBehaviour 
{
	[SerializeField] private Sprite spriteLocal;
	[SerializeField] private Sprite spriteRemote;

	private UIUnitHPController[] unitHPControllers;
	private List<UnitHPData> unitHPChangeQueue = new List<UnitHPData>();

	private List<UIHPDotController> dotsList = new List<UIHPDotController>();

	public void Init ()
	{
		Clear();
	}

	public void Clear()
	{
		for(int i = 0; i<dotsList.Count; i++)
		{
			dotsList[i].ReturnToPool();
		}
		dotsList.Clear();
	}

	public void SetHP (int hp, int max, bool isLocal, bool isActive = true)
	{
		// The coroutine has no yield before its end, so it runs to completion inside
		// StartCoroutine and the head it reads is this entry.
		unitHPChangeQueue.Add(new UnitHPData(hp, max, isLocal));
		StartCoroutine(SetHPDots(isActive));
	}

	IEnumerator SetHPDots (bool isActive)
	{
		UnitHPData newHP = unitHPChangeQueue[0];
		int newDotCount = newHP.current;

		// For example 5 dots and 3 HP remove indexes 4 and 3, each with a red pop effect.
		if(newDotCount < dotsList.Count)
		{
			for(int i = dotsList.Count-1; i>=newHP.current && i>=0; i--)
			{
				if(!Singleton<UIUnitManager>.instance.uiDotEffectPool.IsPoolEmpty)
					((UIHPDotEffectController)Singleton<UIUnitManager>.instance.uiDotEffectPool.GetPoolable()).Init(dotsList[i].transform, true);
				dotsList[i].ReturnToPool();
				dotsList.RemoveAt(i);
			}
		}
		else if(dotsList.Count<1)
		{
			for( int i = 0; i < newHP.current; i++)
			{
				UIHPDotController dot = (UIHPDotController)Singleton<UIUnitManager>.instance.uiDotPool.GetPoolable();
				dot.transform.SetParent(this.transform);
				dotsList.Add(dot);
				ColorizeDot(dot, newHP.isLocal, isActive);
			}
		}
		else
		{
			for( int i = dotsList.Count; i < newDotCount; i++)
			{
				UIHPDotController dot = (UIHPDotController)Singleton<UIUnitManager>.instance.uiDotPool.GetPoolable();
				dot.transform.SetParent(this.transform);
				// Dots added to an existing row get a green pop via Init.
				dot.Init();
				dotsList.Add(dot);
			}
		}

		for(int i = 0; i<dotsList.Count; i++)
		{
			ColorizeDot(dotsList[i], newHP.isLocal, isActive);
		}

		unitHPChangeQueue.RemoveAt(0);
		yield break;
	}

	private void ColorizeDot(UIHPDotController dot, bool isLocal, bool isActive = true)
	{
		dot.image.sprite = isLocal ? spriteLocal : spriteRemote;
		Color color = dot.image.color;
		// Inactive units get 40% alpha, keeping the rest of the colour.
		color.a = isActive ? 1f : 0.4f;
		dot.image.color = color;
	}

	void Awake ()
	{
	}
}

/// <summary>
/// Snapshot of one HP change: current and max hit points and whether the owner is the local player.
/// </summary>
public class UnitHPData
{
	public int current {get;private set;}
	public int max {get;private set;}
	public bool isLocal {get;private set;}

	public UnitHPData(int current, int max, bool isLocal)
	{
		this.current = current;
		this.max = max;
		this.isLocal = isLocal;
	}
}
