/*
 * Asset-loading operations that a caller can poll through Update or yield from a coroutine until
 * IsDone reports true, then read with GetAsset. The simulation variant is finished at once and
 * holds an object given to it. The full variant waits until the manager reports its bundle, then
 * starts an asynchronous load of the named asset. The manifest variant does the same and also
 * stores the loaded manifest on the manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Implements IEnumerator so a coroutine can yield the operation; Current is always null, so
	/// each step just waits a frame.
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

		/// <summary>
		/// True keeps the enumerator going, so iteration ends on the first step where IsDone
		/// reports true.
		/// </summary>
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
		
		/// <summary>
		/// Returns null when the object given to the constructor is not a T.
		/// </summary>
		public override T GetAsset<T>()
		{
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
	
	/// <summary>
	/// Loads one asset of a bundle: waits (through the manager's updates) until the manager has
	/// the bundle, then asks the bundle for the asset. Done when the asset has loaded, or when the
	/// bundle failed to load (GetAsset then gives null).
	/// </summary>
	public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
	{
		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected string m_DownloadingError;
		protected System.Type m_Type;
		protected AssetBundleRequest m_Request;

		public AssetBundleLoadAssetOperationFull (string bundleName, string assetName, System.Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
			m_Type = type;
		}

		public override T GetAsset<T>()
		{
			// Null until the asynchronous request exists and has finished, and also when the
			// loaded asset is not a T.
			return m_Request != null && m_Request.isDone ? m_Request.asset as T : null;
		}

		public override bool Update ()
		{
			// Once the request is started no more updates are needed; the request finishes on its
			// own.
			if (m_Request != null)
				return false;

			LoadedAssetBundle bundle = Singleton<UnityAssetBundleManager>.instance.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			// No bundle yet: keep updating while no error was reported, stop once one was.
			if (bundle == null)
				return m_DownloadingError == null;
			m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
			return false;
		}

		public override bool IsDone ()
		{
			// A failed bundle load counts as done, so a waiting coroutine does not hang; the error
			// is logged on each such call.
			if (m_Request == null && m_DownloadingError != null)
			{
				Debug.LogError(m_DownloadingError);
				return true;
			}
			return m_Request != null && m_Request.isDone;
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
			
			// Stores the manifest on the manager only after the request has finished, then stops
			// updating; until then it asks for more updates.
			if (m_Request != null && m_Request.isDone)
			{
				Singleton<UnityAssetBundleManager>.instance.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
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
			// The bundle starts with one reference, for the load that created it.
			m_ReferencedCount = 1;
		}
	}
}
