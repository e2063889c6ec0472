// Stand-in for the MyPools namespace (a third-party pooling library): the game names it in using
// directives (UnitImpactFlashController, UnitHeadWeapon) and calls nothing in it. A namespace
// without types has no metadata, so it cannot come from the Stubs assembly; src/Game.csproj compiles
// this file into the game.
namespace MyPools {
}
