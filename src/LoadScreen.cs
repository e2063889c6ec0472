/*
 * Builds UI modules lazily under the module holder, caching one per type-and-name key, and lets
 * Activate show one while hiding every other cached module.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static UIController;
using static UIController.ScreenManager;

public class LoadScreen : UIScreen
{

	[SerializeField] private GameObject _bgHolder;
	[SerializeField] private GameObject _moduleHolder;

	private Dictionary<string, UIModule> modules = new Dictionary<string, UIModule>();

	public override void Init()
	{
		// The splash is not added to the cache, so Activate never hides it.
		CreateModule<Splash>(_bgHolder, "GameSplash");
	}


	public void Activate<T>(Action callback, string name = null)
		where T : UIModule
	{
		T module = Get<T>(name);
		module.Show(callback);

		foreach (KeyValuePair<string, UIModule> item in modules)
		{
			if (item.Value != module)
			{
				item.Value.Hide();
			}
		}
	}

	public T Get<T>(string name = null)
		where T : UIModule
	{
		// A null or empty name yields the bare type name, so both share one module.
		string key = typeof(T) + (string.IsNullOrEmpty(name) ? String.Empty : name);

		if (!modules.ContainsKey(key))
		{
			modules.Add(key, CreateModule<T>(_moduleHolder, name));
		}

		return (T)modules[key];
	}
}
