// The namespace that VideoBundleCellMisc names in a using directive; no type of it is in this copy,
// so it stands here bare.
namespace UnityMetridLib { }
