// The namespace that UIUnitController and other files name in a using directive; no type of it is in
// this copy, so it stands here bare.
namespace Magic { }
