// TEMPORARY (infra, issue 4): the members the infrastructure classes need from types that others
// write (NGUI stand-in, engine stand-in, UI framework, Strings, HttpAdapter). The lead deletes this
// file at merge; each line below names where the real member must come from.
using System;

// NGUI stand-in: UITweener.duration, Play(bool forward), Sample(float factor, bool isFinished).
public abstract class UITweener : UnityEngine.MonoBehaviour
{
    public float duration = 1f;
    public void Play(bool forward) { }
    public void Sample(float factor, bool isFinished) { }
}

namespace UnityEngine
{
    // Engine stand-in: Animation.Play(string), AnimationClip.length, Camera.WorldToScreenPoint and
    // ScreenToWorldPoint.
    public class Animation : Behaviour
    {
        public bool Play(string animation) { return true; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }
}

// UI framework (issue 5): UIController.instance.otherPopupManager.CreateErrorPopup shows an
// ErrorPopup (title, message, button text, hide action, error code or null).
public class UIController : UnityEngine.MonoBehaviour
{
    public static UIController instance;
    public OtherPopUpManager otherPopupManager;

    public class OtherPopUpManager
    {
        public void CreateErrorPopup(string title, string message, string hideText, Action<Action> hideAction, string errorCode) { }
    }
}

// Strings (localisation): Strings.Get(string id).
public static class Strings
{
    public static string Get(string id) { return id; }
}

// HttpAdapter: the error its Authenticate reports (null on success), with the HTTP status of the
// failed sign-in (0 when there was no answer); HttpAdapter.Auth is the Authorization header value
// (string) that ServerAdapter hands to NotificationSubscriptionServer.
public class HttpAdapter
{
    public class AuthError
    {
        public int status;
    }
}
