/*
 * Slides a UI element between its layout position and a hidden position offset by hideOffset,
 * using Go tweens with configurable duration and easing. Awake records the layout position and
 * snaps to the start state. Show and Hide then tween only when the state changes, with isShown
 * recording which way the element last went. The static helpers let callers drive it through any
 * component on the same GameObject, logging an error when none is attached.
 */
using UnityEngine;

// this exists to provide generic Tween behaviour using https://github.com/prime31/Go -> mainly useful for back in/out tweens traditionally hard to achieve
public class UITweenController : MonoBehaviour {
     [SerializeField]
     private Vector3 hideOffset;
     [SerializeField]
     private bool startHidden;

     private Vector3 defaultPosition;

     [SerializeField]
     private float duration = 0.3f;
     [SerializeField]
     private GoEaseType easeIn = GoEaseType.SineOut;
     [SerializeField]
     private GoEaseType easeOut = GoEaseType.SineIn;

     public bool isShown { get; private set; }

     #region STATIC
     public static void Show(MonoBehaviour target, float delay = 0) {
          // Looks only on the target's own GameObject, not on its parents or children.
          UITweenController uiTweenController = target.GetComponent<UITweenController>();
          if (uiTweenController != null) {
               uiTweenController.Show(delay);
          } else {
               ("Cannot find UI Tween Controller on: " + target).LogError();
          }
     }

     public static void Hide(MonoBehaviour target) {
          UITweenController uiTweenController = target.GetComponent<UITweenController>();
          if (uiTweenController != null) {
               uiTweenController.Hide();
          } else {
               ("Cannot find UI Tween Controller on: " + target).LogError();
          }
     }

     public static void Reset(MonoBehaviour target) {
          UITweenController uiTweenController = target.GetComponent<UITweenController>();
          if (uiTweenController != null) {
               uiTweenController.Reset();
          } else {
               ("Cannot find UI Tween Controller on: " + target).LogError();
          }
     }
     #endregion

     public void Show(float delay = 0) {
          // Repeated Show calls are ignored. Killing existing tweens stops a running Hide from
          // competing with this one.
          if (isShown) {
              return;
          }
          Go.killAllTweensWithTarget(transform);
          // The delay applies only to showing; Hide has none.
          Go.to(transform, duration, new GoTweenConfig().localPosition(defaultPosition).setEaseType(easeIn).setDelay(delay));
          isShown = true;
     }

     public void Hide() {
          if (!isShown) {
              return;
          }
          Go.killAllTweensWithTarget(transform);
          // easeOut is used for hiding, so the defaults ease with SineOut on the way in and SineIn
          // on the way out.
          Go.to(transform, duration, new GoTweenConfig().localPosition(defaultPosition + hideOffset).setEaseType(easeOut));
          isShown = false;
     }

     /// <summary>
     /// Snaps without tweening and sets isShown to match startHidden, so the next Show or Hide
     /// starts from that state.
     /// </summary>
     public void Reset() {
         if (startHidden) {
             isShown = false;
             transform.localPosition = defaultPosition + hideOffset;
         }
         else {
             isShown = true;
             transform.localPosition = defaultPosition;
         }
     }

     #region Unity Lifecycle

     void Awake() {
         // The scene-layout position becomes the shown position before Reset may move the element
         // to its hidden one.
         defaultPosition = transform.localPosition;
         Reset();
     }

     #endregion
}
