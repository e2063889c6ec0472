// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI): the base of the UI components; the
// Unity messages are overridable methods, run by the headless engine like any MonoBehaviour's.
namespace UnityEngine.EventSystems {
    public abstract class UIBehaviour : MonoBehaviour {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
