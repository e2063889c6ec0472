using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Lets a load be yielded from a Unity coroutine. MoveNext keeps the coroutine waiting one
	/// frame at a time until IsDone is true. Current is always null.
	/// </summary>
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get
			{
				return null;
			}
		}

		public bool MoveNext()
		{
			return !IsDone();
		}
		
		public void Reset()
		{
		}
		
		/// <summary>
		/// Returns true while the operation still needs further Update calls.
		/// </summary>
		abstract public bool Update();
		
		abstract public bool IsDone();
	}

	public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;
	}

	public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
	{
		UnityEngine.Object m_SimulatedObject;
		
		public AssetBundleLoadAssetOperationSimulation (UnityEngine.Object simulatedObject)
		{
			m_SimulatedObject = simulatedObject;
		}
		
		public override T GetAsset<T>()
		{
			// Returns null when the simulated object is not a T.
			return m_SimulatedObject as T;
		}
		
		public override bool Update()
		{
			return false;
		}		
		
		public override bool IsDone()
		{
			return true;
		}
	}
	
	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{
		public AssetBundleLoadManifestOperation (string bundleName, string assetName, System.Type type)
		: base (bundleName, assetName, type)
		{
		}
		
		public override bool Update ()
		{
			base.Update ();
			
			// Once the request has finished, publishes the manifest to the manager and returns
			// false, so that no more updates follow.
			if (m_Request != null && m_Request.isDone)
			{
				Lanveren<UnityAssetBundleManager>.instance.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
				return false;
			}
			else
				return true;
		}
	}
	
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle (AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			// Starts at 1 because the load that creates the entry counts as its first user.
			m_ReferencedCount = 1;
		}
	}
}
