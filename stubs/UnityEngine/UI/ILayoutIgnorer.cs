// Stand-in for UnityEngine.UI.ILayoutIgnorer (Unity UI): an element that layout groups skip.
namespace UnityEngine.UI {
    public interface ILayoutIgnorer {
        bool ignoreLayout { get; }
    }
}
