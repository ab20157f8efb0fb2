// Stands in for the Xbox 360 controller on player one when none is connected: the keyboard drives that
// pad (arrows = D-pad, Enter = A, Escape = B, X = X, Y = Y, Space = Start, Tab = Back, Page Up/Down =
// left/right trigger, Q/E = left/right bumper). InputManager's GamePad.GetState calls, inside namespace
// PokerNight, find this class before Microsoft.Xna.Framework.Input.GamePad.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PokerNight
{
    public static class GamePad
    {
        static Keys[] keys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Enter, Keys.Escape, Keys.X, Keys.Y, Keys.Space,
            Keys.Tab, Keys.PageUp, Keys.PageDown, Keys.Q, Keys.E };
        static Buttons[] buttons = { Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A, Buttons.B,
            Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back, Buttons.LeftTrigger, Buttons.RightTrigger, Buttons.LeftShoulder,
            Buttons.RightShoulder };

        public static GamePadState GetState(PlayerIndex playerIndex, GamePadDeadZone deadZoneMode)
        {
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex, deadZoneMode);
            if (playerIndex != PlayerIndex.One || state.IsConnected)
                return state;
            KeyboardState keyboard = Keyboard.GetState();
            Buttons pressed = 0;
            for (int i = 0; i < keys.Length; i++)
                if (keyboard.IsKeyDown(keys[i]))
                    pressed |= buttons[i];
            return new GamePadState(Vector2.Zero, Vector2.Zero, keyboard.IsKeyDown(Keys.PageUp) ? 1 : 0,
                keyboard.IsKeyDown(Keys.PageDown) ? 1 : 0, pressed);
        }
    }
}
