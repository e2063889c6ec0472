// Stand-in for Unity's asset bundles (Unity engine): AssetBundle, AssetBundleRequest,
// AssetBundleCreateRequest, AssetBundleManifest. A bundle is named after its file and holds no data:
// an asset is what the asset table names for "<bundle>/<asset>" (through Engine.ResourceProvider),
// else a blank placeholder of the asked type, as Resources gives; one object per name and type.
// Async loads are done on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Headless;

namespace UnityEngine {
    public sealed class AssetBundle : Object {
        readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = Path.GetFileName(path) }; }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Engine.Track(new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) }); }

        public Object LoadAsset(string name, Type type) {
            string key = name + "|" + type.FullName;
            if (!_assets.TryGetValue(key, out Object asset) || !asset)
                _assets[key] = asset = Engine.ResourceProvider?.Invoke(this.name + "/" + name, type) ?? Resources.Placeholder(name, type);
            return asset;
        }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return Engine.Track(new AssetBundleRequest { load = () => LoadAsset(name, type) }); }
    }

    public class AssetBundleRequest : AsyncOperation {
        internal Func<Object> load;
        Object _asset;
        public Object asset { get { if (_asset == null && isDone && load != null) { _asset = load(); load = null; } return _asset; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation {
        AssetBundle _bundle;
        public AssetBundle assetBundle { get { return isDone ? _bundle : null; } internal set { _bundle = value; } }
    }

    /// <summary>A blank manifest: no bundle depends on another.</summary>
    public sealed class AssetBundleManifest : Object {
        AssetBundleManifest() { }
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }
}
