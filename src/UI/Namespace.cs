// The namespace that LeaderBoardCellBase, LeaderBoardCell and AncientUnitListCell name in a using
// directive; no type of it is in this copy, so it stands here bare.
namespace UI { }
