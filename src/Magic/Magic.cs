// The Magic namespace: in an older version of the game the singleton base Lanveren lived here.
// Effect files still name it in their using directives, so it is declared; it holds no types
// (Lanveren is global).
namespace Magic
{
}
