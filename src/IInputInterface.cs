/*
 * Read access to input device snapshots. Each current state is paired with the previous one, so
 * comparing the two shows what changed between updates. Gamepad state is looked up by PlayerIndex.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PokerNight
{
    //*************************************************************************
    public interface IInputInterface
    {
        GamePadState GetCurrentGamePadState(PlayerIndex index);

        GamePadState GetLastGamePadState(PlayerIndex index);

        KeyboardState GetCurrentKeyboardState();

        KeyboardState GetLastKeyboardState();

        MouseState GetCurrentMouseState();

        MouseState GetLastMouseState();

        int ConnectedControllers();
    }
}
