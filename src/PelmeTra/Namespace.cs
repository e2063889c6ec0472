// The namespace that AncientListCell and AncientInfoCell name in a using directive; no type of it is
// in this copy, so it stands here bare.
namespace PelmeTra { }
