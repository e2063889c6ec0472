// Stand-in for the Lean namespace (LeanPool, a third-party pooling library): the game names it in a
// using directive (FXBomberAbilityController) and calls nothing in it. A namespace without types has
// no metadata, so it cannot come from the Stubs assembly; src/Game.csproj compiles this file into
// the game.
namespace Lean {
}
