using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Loads the game's asset bundles (the files named after each bundle in the app's streaming
	/// assets; "knightpack" holds the Knight's models, island and textures) and their assets.
	/// LoadAssetAsync gives an operation to yield on, or to poll with IsDone: each frame the manager
	/// moves the loads along. A bundle is loaded once, with the bundles it depends on by the
	/// manifest (loaded at start), and kept.
	/// </summary>
	public class UnityAssetBundleManager : Singleton<UnityAssetBundleManager>
	{
		const string ManifestBundleName = "Android";

		private readonly Dictionary<string, LoadedAssetBundle> loadedBundles = new Dictionary<string, LoadedAssetBundle>();
		private readonly Dictionary<string, AssetBundleCreateRequest> loadingBundles = new Dictionary<string, AssetBundleCreateRequest>();
		private readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();
		private readonly List<AssetBundleLoadOperation> inProgressOperations = new List<AssetBundleLoadOperation>();

		public AssetBundleManifest AssetBundleManifestObject { get; set; }

		private void Awake()
		{
			LoadBundle(ManifestBundleName);
			inProgressOperations.Add(new AssetBundleLoadManifestOperation(ManifestBundleName, "AssetBundleManifest", typeof(AssetBundleManifest)));
		}

		public AssetBundleLoadAssetOperation LoadAssetAsync(string bundleName, string assetName, Type type)
		{
			LoadBundle(bundleName);
			if (AssetBundleManifestObject != null && !dependencies.ContainsKey(bundleName))
			{
				string[] bundleDependencies = AssetBundleManifestObject.GetAllDependencies(bundleName);
				dependencies[bundleName] = bundleDependencies;
				for (int i = 0; i < bundleDependencies.Length; i++)
				{
					LoadBundle(bundleDependencies[i]);
				}
			}
			AssetBundleLoadAssetOperationFull operation = new AssetBundleLoadAssetOperationFull(bundleName, assetName, type);
			inProgressOperations.Add(operation);
			return operation;
		}

		/// <summary>
		/// The bundle once it and the bundles it depends on have loaded; null while they load or
		/// when one failed (then with the error).
		/// </summary>
		public LoadedAssetBundle GetLoadedAssetBundle(string bundleName, out string error)
		{
			error = null;
			LoadedAssetBundle bundle;
			if (!loadedBundles.TryGetValue(bundleName, out bundle))
			{
				if (!loadingBundles.ContainsKey(bundleName))
				{
					error = "Failed to load asset bundle " + bundleName;
				}
				return null;
			}
			string[] bundleDependencies;
			if (dependencies.TryGetValue(bundleName, out bundleDependencies))
			{
				for (int i = 0; i < bundleDependencies.Length; i++)
				{
					if (GetLoadedAssetBundle(bundleDependencies[i], out error) == null)
					{
						return null;
					}
				}
			}
			return bundle;
		}

		private void LoadBundle(string bundleName)
		{
			LoadedAssetBundle bundle;
			if (loadedBundles.TryGetValue(bundleName, out bundle))
			{
				bundle.m_ReferencedCount++;
			}
			else if (!loadingBundles.ContainsKey(bundleName))
			{
				loadingBundles[bundleName] = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, bundleName));
			}
		}

		private void Update()
		{
			List<string> loaded = null;
			foreach (KeyValuePair<string, AssetBundleCreateRequest> loading in loadingBundles)
			{
				if (!loading.Value.isDone)
				{
					continue;
				}
				if (loading.Value.assetBundle != null)
				{
					loadedBundles[loading.Key] = new LoadedAssetBundle(loading.Value.assetBundle);
				}
				(loaded = loaded ?? new List<string>()).Add(loading.Key);
			}
			if (loaded != null)
			{
				for (int i = 0; i < loaded.Count; i++)
				{
					loadingBundles.Remove(loaded[i]);
				}
			}
			for (int i = 0; i < inProgressOperations.Count;)
			{
				if (!inProgressOperations[i].Update())
				{
					inProgressOperations.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}
	}
}
