// Stand-in for the Prime31 plugins' namespace (Prime31): the game imports it (FrontScreenPopup,
// TournamentPopup) and uses none of its types. A namespace of another assembly exists for the
// compiler only through a type, hence the internal marker.
namespace Prime31 {
    static class Namespace { }
}
