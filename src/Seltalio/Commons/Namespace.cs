// The namespace that UnitCell names in a using directive; no type of it is in this copy, so it stands
// here bare.
namespace Seltalio.Commons { }
