/*
 * Defines the base for game screens. The constructor pulls the input, audio, text, profile,
 * graphics and asset services from the game's service container, sets a default camera and
 * perspective projection, and records the current gamer. HandleInput compares this frame's gamepad
 * state with the last frame's and turns the difference into at most one call to a virtual
 * Button_*_Pressed handler, which subclasses override. Triggers and directions also repeat while
 * held, paced by the buttonRepeat stopwatch. SetPresence updates the presence of the signed-in
 * gamers.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    /// <summary>
    /// A screen or menu the user may visit in the process of playing the game.
    /// </summary>
    public abstract class BaseState
    {
        protected static FontType defaultFont = FontType.MENU;
        protected static FontType defaultTitleFont = FontType.TUFFY;

        protected Camera camera;

        /// <summary>
        /// Projection matrix that renders 3D objects using perspective rather than orthogonal views.
        /// </summary>
        protected Matrix projMatrix;

        /// <summary>
        /// Transform matrix that renders 3D objects referencing the correct position and rotation props.
        /// </summary>
        protected Matrix viewMatrix;

        /// <summary>
        /// Parent manager that toggles states and sends updates and draw calls to the current state.
        /// </summary>
        protected StateManager parent;

        /// <summary>
        /// Services fetched in the constructor; the casts yield null when the container has no
        /// entry for a type.
        /// </summary>
        protected IInputInterface input;
        protected IAudioInterface audio;
        protected ITextInterface text;
        protected IProfileInterface profile;
        protected IAssetInterface asset;
        protected IGraphicsDeviceService graphics;

        protected GamePadState currentGamepadState;
        protected GamePadState lastGamepadState;
        /// <summary>
        /// Gamer whose controller drives this state, captured once at construction; HandleInput
        /// does nothing while it is null.
        /// </summary>
        protected SignedInGamer currentGamer;

        /// <summary>
        /// Single timer shared by the triggers and all four directions; a held input repeats once
        /// REPEAT_DELAY ms have passed since the last repeatable input fired.
        /// </summary>
        protected Stopwatch buttonRepeat;

        public BaseState(StateManager newParent)
        {
            parent = newParent;
            input = (IInputInterface)(parent.Game.Services.GetService(typeof(IInputInterface)));
            audio = (IAudioInterface)(parent.Game.Services.GetService(typeof(IAudioInterface)));
            text = (ITextInterface)(parent.Game.Services.GetService(typeof(ITextInterface)));
            profile = (IProfileInterface)(parent.Game.Services.GetService(typeof(IProfileInterface)));
            graphics = (IGraphicsDeviceService)(parent.Game.Services.GetService(typeof(IGraphicsDeviceService)));
            asset = (IAssetInterface)(parent.Game.Services.GetService(typeof(IAssetInterface)));

            camera = new Camera(new Vector3(0, 0, 60), Quaternion.CreateFromYawPitchRoll(0, MathHelper.PiOver2, 0), true);
            // The field of view is given in degrees and converted to radians; the aspect ratio is
            // read from the viewport at construction only.
            projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(Constants.FIELD_OF_VIEW),
                                                             parent.Game.GraphicsDevice.Viewport.AspectRatio,
                                                             Constants.MIN_VIEWING_DEPTH,
                                                             Constants.MAX_VIEWING_DEPTH);
            currentGamer = profile.CurrentPlayer();

            buttonRepeat = new Stopwatch();
        }

        public abstract void Update(GameTime gameTime);
        public abstract void Draw();

        public virtual void LeaveState() { }
        public virtual void EnterState() { }

        public virtual void HandleInput(GameTime gameTime)
        {
            // Only accept input while game is in focus
            if(!parent.Game.IsActive)
                return;

            // Make sure gamer logged in is valid
            if (currentGamer == null)
                return;

            // Retrieve gamepad data to know which button to donate to
            currentGamepadState = input.GetCurrentGamePadState(currentGamer.PlayerIndex);
            // A non-repeating button counts as pressed only on the frame it goes from up in the
            // last state to down in the current one.
            lastGamepadState = input.GetLastGamePadState(currentGamer.PlayerIndex);

            // Because of the else-if chain, only the first match fires per call, in this order: A,
            // B, X, Y, Start, Back, stick clicks, triggers, bumpers, then down, up, left, right.
            // Pressing A and B on the same frame reports only A.
            if (currentGamepadState.IsButtonDown(Buttons.A) && lastGamepadState.IsButtonUp(Buttons.A))
            {
                Button_A_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.B) && lastGamepadState.IsButtonUp(Buttons.B))
            {
                Button_B_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.X) && lastGamepadState.IsButtonUp(Buttons.X))
            {
                Button_X_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.Y) && lastGamepadState.IsButtonUp(Buttons.Y))
            {
                Button_Y_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.Start) && lastGamepadState.IsButtonUp(Buttons.Start))
            {
                Button_Start_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.Back) && lastGamepadState.IsButtonUp(Buttons.Back))
            {
                Button_Back_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.LeftStick) && lastGamepadState.IsButtonUp(Buttons.LeftStick))
            {
                Button_Left_Stick_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.RightStick) && lastGamepadState.IsButtonUp(Buttons.RightStick))
            {
                Button_Right_Stick_Pressed();
            }
            else if ((currentGamepadState.IsButtonDown(Buttons.LeftTrigger) && buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) ||
                     (currentGamepadState.IsButtonDown(Buttons.LeftTrigger) && lastGamepadState.IsButtonUp(Buttons.LeftTrigger)))
            {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Left_Trigger_Pressed();
            }
            else if ((currentGamepadState.IsButtonDown(Buttons.RightTrigger) && buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) ||
                     (currentGamepadState.IsButtonDown(Buttons.RightTrigger) && lastGamepadState.IsButtonUp(Buttons.RightTrigger)))
            {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Right_Trigger_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.LeftShoulder) && lastGamepadState.IsButtonUp(Buttons.LeftShoulder))
            {
                Button_Left_Bumper_Pressed();
            }
            else if (currentGamepadState.IsButtonDown(Buttons.RightShoulder) && lastGamepadState.IsButtonUp(Buttons.RightShoulder))
            {
                Button_Right_Bumper_Pressed();
            }
            else if (((currentGamepadState.ThumbSticks.Left.Y < -InputManager.DEAD_ZONE || currentGamepadState.IsButtonDown(Buttons.DPadDown)) &&
                      buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) ||
                     (currentGamepadState.IsButtonDown(Buttons.DPadDown) && lastGamepadState.IsButtonUp(Buttons.DPadDown)) ||
                     (currentGamepadState.ThumbSticks.Left.Y < -InputManager.DEAD_ZONE && lastGamepadState.ThumbSticks.Left.Y >= -InputManager.DEAD_ZONE))
            {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Down_Pressed();
            }
            else if (((currentGamepadState.ThumbSticks.Left.Y > InputManager.DEAD_ZONE || currentGamepadState.IsButtonDown(Buttons.DPadUp)) &&
                      buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) ||
                     (currentGamepadState.IsButtonDown(Buttons.DPadUp) && lastGamepadState.IsButtonUp(Buttons.DPadUp)) ||
                     (currentGamepadState.ThumbSticks.Left.Y > InputManager.DEAD_ZONE && lastGamepadState.ThumbSticks.Left.Y <= InputManager.DEAD_ZONE))
            {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Up_Pressed();
            }
            else if (((currentGamepadState.ThumbSticks.Left.X < -InputManager.DEAD_ZONE || currentGamepadState.IsButtonDown(Buttons.DPadLeft)) &&
                      buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) ||
                     (currentGamepadState.IsButtonDown(Buttons.DPadLeft) && lastGamepadState.IsButtonUp(Buttons.DPadLeft)) ||
                     (currentGamepadState.ThumbSticks.Left.X < -InputManager.DEAD_ZONE && lastGamepadState.ThumbSticks.Left.X >= -InputManager.DEAD_ZONE))
            {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Left_Pressed();
            }
            else if (((currentGamepadState.ThumbSticks.Left.X > InputManager.DEAD_ZONE || currentGamepadState.IsButtonDown(Buttons.DPadRight)) &&
                      buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) ||
                     (currentGamepadState.IsButtonDown(Buttons.DPadRight) && lastGamepadState.IsButtonUp(Buttons.DPadRight)) ||
                     (currentGamepadState.ThumbSticks.Left.X > InputManager.DEAD_ZONE && lastGamepadState.ThumbSticks.Left.X <= InputManager.DEAD_ZONE))
            {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Right_Pressed();
            }
        }
        /// <summary>
        /// The default handlers do nothing, so a state reacts only to the buttons it overrides.
        /// </summary>
        public virtual void Button_A_Pressed() { }
        public virtual void Button_B_Pressed() { }
        public virtual void Button_X_Pressed() { }
        public virtual void Button_Y_Pressed() { }
        public virtual void Button_Start_Pressed() { }
        public virtual void Button_Back_Pressed() { }
        public virtual void Button_Left_Trigger_Pressed() { }
        public virtual void Button_Right_Trigger_Pressed() { }
        public virtual void Button_Left_Stick_Pressed() { }
        public virtual void Button_Right_Stick_Pressed() { }
        public virtual void Button_Left_Bumper_Pressed() { }
        public virtual void Button_Right_Bumper_Pressed() { }
        public virtual void Button_Up_Pressed() { }
        public virtual void Button_Down_Pressed() { }
        public virtual void Button_Left_Pressed() { }
        public virtual void Button_Right_Pressed() { }

        /// <summary>
        /// Applies the mode to each signed-in gamer, not only currentGamer.
        /// </summary>
        public void SetPresence(GamerPresenceMode newMode)
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                gamer.Presence.PresenceMode = newMode;
        }
        /// <summary>
        /// Sets both the mode and PresenceValue for each signed-in gamer.
        /// </summary>
        public void SetPresence(GamerPresenceMode newMode, int newValue)
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = newMode;
                gamer.Presence.PresenceValue = newValue;
            }
        }
        public virtual void Dispose() { }
    }
}
