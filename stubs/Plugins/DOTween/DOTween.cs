// Stand-in for DOTween's namespace (DG.Tweening, Demigiant): the game imports it (FrontScreenPopup)
// and uses none of its types. A namespace of another assembly exists for the compiler only through a
// type, hence the internal marker.
namespace DG.Tweening {
    static class Namespace { }
}
