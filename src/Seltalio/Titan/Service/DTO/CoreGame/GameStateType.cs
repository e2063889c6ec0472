/*
 * Game end results start at 1, and Surrender implicitly takes 3.
 */
namespace Seltalio.Titan.Service.DTO.CoreGame
{
    public enum GameStateType
    {
        Win = 1,
        Lose = 2,
        Surrender,
    }
}
