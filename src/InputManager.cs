using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PokerNight
{
	/// <summary>
	/// Global input manager which keeps track of all input from controller(s), keyboard and mouse.
	/// </summary>
	public class InputManager : GameComponent, IInputInterface
	{
		/// <summary>
		/// Time delay between key repeats.
		/// </summary>
		public static int REPEAT_DELAY = 300;
		/// <summary>
		/// Controller dead zone so inputs won't be triggered from small movements.
		/// </summary>
		public static float DEAD_ZONE = 0.25f;

		GamePadState lastPadState1, lastPadState2, lastPadState3, lastPadState4;
		GamePadState currentPadState1, currentPadState2, currentPadState3, currentPadState4;
		KeyboardState lastKeyboardState, currentKeyboardState;
		MouseState lastMouseState, currentMouseState;

		/// <summary>
		/// Constructor requiring a base game as parameter.
		/// </summary>
		public InputManager(Game game)
			: base(game)
		{
		}
		
		/// <summary>
		/// Updates states and changes current states to new input states.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			// Shifting current to last before polling gives each frame one previous snapshot.
			// Comparing the two detects presses and releases that began this frame.
			lastPadState1 = currentPadState1;
			lastPadState2 = currentPadState2;
			lastPadState3 = currentPadState3;
			lastPadState4 = currentPadState4;
			lastKeyboardState = currentKeyboardState;
			lastMouseState = currentMouseState;
			
			// IndependentAxes applies the dead zone to each stick axis separately.
			currentPadState1 = GamePad.GetState(PlayerIndex.One, GamePadDeadZone.IndependentAxes);
			currentPadState2 = GamePad.GetState(PlayerIndex.Two, GamePadDeadZone.IndependentAxes);
			currentPadState3 = GamePad.GetState(PlayerIndex.Three, GamePadDeadZone.IndependentAxes);
			currentPadState4 = GamePad.GetState(PlayerIndex.Four, GamePadDeadZone.IndependentAxes);
			currentKeyboardState = Keyboard.GetState();
			currentMouseState = Mouse.GetState();
			
			base.Update(gameTime);
		}
		
		#region Accessors
		
		/// <summary>
		/// Gets the current state of the gamepad indicated by the parameter index. 
		/// </summary>
		public GamePadState GetCurrentGamePadState(PlayerIndex index)
		{
			switch(index)
			{
			case PlayerIndex.One: return currentPadState1;
			case PlayerIndex.Two: return currentPadState2;
			case PlayerIndex.Three: return currentPadState3;
			case PlayerIndex.Four: return currentPadState4;
			}
			// Any index other than One to Four falls back to pad one.
			return currentPadState1;
		}
		
		/// <summary>
		/// Gets the previous state of the gamepad indicated by the parameter index. 
		/// </summary>
		public GamePadState GetLastGamePadState(PlayerIndex index)
		{
			switch(index)
			{
			case PlayerIndex.One: return lastPadState1;
			case PlayerIndex.Two: return lastPadState2;
			case PlayerIndex.Three: return lastPadState3;
			case PlayerIndex.Four: return lastPadState4;
			}
			// Any index other than One to Four falls back to pad one, as in
			// GetCurrentGamePadState.
			return lastPadState1;
		}
		
		/// <summary>
		/// Gets the current state of the keyboard.
		/// </summary>
		public KeyboardState GetCurrentKeyboardState()
		{
			return currentKeyboardState;
		}
		
		/// <summary>
		/// Gets the previous state of the keyboard.
		/// </summary>
		public KeyboardState GetLastKeyboardState()
		{
			return lastKeyboardState;
		}
		
		/// <summary>
		/// Gets the current state of the mouse.
		/// </summary>
		public MouseState GetCurrentMouseState()
		{
			return currentMouseState;
		}
		
		/// <summary>
		/// Gets the previous state of the mouse.
		/// </summary>
		public MouseState GetLastMouseState()
		{
			return lastMouseState;
		}
		
		/// <summary>
		/// Gets the total number of controllers connected to console.
		/// </summary>
		/// <returns>The total number of controllers.</returns>
		public int ConnectedControllers()
		{
			// Counts only pads seen as connected at the most recent Update.
			int count = 0;
			if(currentPadState1.IsConnected)
				count += 1;
			if(currentPadState2.IsConnected)
				count += 1;
			if(currentPadState3.IsConnected)
				count += 1;
			if(currentPadState4.IsConnected)
				count += 1;
			
			return count;
		}
		#endregion
	}
}
