// Stand-in for Photon PUN's PhotonView, Photon.MonoBehaviour and [PunRPC] (Photon Unity Networking):
// an RPC runs every [PunRPC] method of that name on the view's object at once for the targets that
// include this client (All); Others reach nobody, as no second player joins the offline room.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonView : UnityEngine.MonoBehaviour {
    public int viewID;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
        parameters = parameters ?? new object[0];
        bool found = false;
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>()) {
            for (Type t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name != methodName || !m.IsDefined(typeof(PunRPC)) || !Fits(m.GetParameters(), parameters)) continue;
                    found = true;
                    try { m.Invoke(mb, parameters); } catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
                }
        }
        if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute that takes " + parameters.Length + " arguments.");
    }

    static bool Fits(ParameterInfo[] ps, object[] args) {
        return ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(x => x);
    }
}

namespace Photon {
    public class MonoBehaviour : UnityEngine.MonoBehaviour {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
