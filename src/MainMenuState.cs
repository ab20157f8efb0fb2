/*
 * Builds the top-level menu and turns a selection into a new state pushed onto the StateManager.
 * CreateMenu fills six option slots whose indices match the cases in StateChange. The sixth slot
 * holds either Buy / Exit or Exit, depending on trial mode. The trial flag and that sixth slot are
 * the shared state: Update swaps the slot to Exit once trial mode ends, and StateChange checks
 * trial mode again when that option is chosen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace PokerNight
{
	public class MainMenuState : BaseMenuState
	{
		/// <summary>
		/// Both options sit at the same layout position, MENU_POSITION[5]; only the one stored in
		/// menuOption[5] is part of the menu.
		/// </summary>
		MenuOption buyMenu, exitMenu;

		/// <summary>
		/// True while menuOption[5] holds buyMenu, so that Update makes the swap to exitMenu only
		/// once.
		/// </summary>
		bool trial;

		public MainMenuState(StateManager newParent)
			: base(newParent)
		{
			showLogo = true;
			SetPresence(GamerPresenceMode.AtMenu);
		}

		protected override void CreateMenu()
		{
			menuTitle = null;

			// Indices 0 to 4 are fixed entries and index 5 is filled below. StateChange switches
			// on the same indices, so reordering entries here needs the same change there.
			menuOption = new MenuOption[6];

			menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Local Game", true, Constants.MENU_FONT_COLOR,
				Color.Black,	new Vector2(0, 0)), Layout.MENU_POSITION[0], asset);
			menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Net Game", true, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[1], asset);
			menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Play Stats", true, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[2], asset);
			menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Instructions", true, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[3], asset);
			menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Credits", true, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[4], asset);

			cancelText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Change Player", false, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.CANCEL_TEXT_POSITION, asset);
			exitMenu = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Exit", true, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[5], asset);
			buyMenu = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Buy / Exit", true, Constants.MENU_FONT_COLOR,
				Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[5], asset);

			// Trial mode is read once here; a later change is picked up by Update.
			if (Guide.IsTrialMode)
			{
				menuOption[5] = buyMenu;
				trial = true;
			}
			else
			{
				menuOption[5] = exitMenu;
				trial = false;
			}
		}

		#region Event handler methods
		protected override void StateChange()
		{
			switch (currentMenu)
			{
				// Local game
				case 0:
					parent.Push(new CreateGameState(parent, NetworkSessionType.Local));
					break;
				// Network Games
				case 1:
					parent.Push(new NetworkMenuState(parent));
					break;
				// Stats
				case 2:
					parent.Push(new StatMenuState(parent));
					break;
				// Instructions
				case 3:
					parent.Push(new InstructionMenuState(parent));
					break;
				// Credits
				case 4:
					parent.Push(new CreditsState(parent));
					break;
				// Exit game or purchase game
				case 5:
					// Checked live instead of through the trial flag, so once the game is no
					// longer a trial this option exits even if the slot still shows Buy / Exit.
					if (Guide.IsTrialMode)
					{
						// The purchase screen gets the selecting gamer's PlayerIndex, which it
						// uses to open the marketplace for that player.
						parent.Push(new PurchaseMenuState(parent, currentGamer.PlayerIndex));
					}
					else
					{
						parent.Exit();
					}
					break;
			}
		}
		#endregion

		/// <summary>
		/// When trial mode has ended while the flag is still set, the slot switches to exitMenu and
		/// the flag is cleared, so the swap happens a single time.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			if (!Guide.IsTrialMode)
			{
				if (trial)
				{
					trial = false;
					menuOption[5] = exitMenu;
				}
			}

			// The base update runs after the swap, so it already sees the new option in this
			// frame.
			base.Update(gameTime);
		}
	}
}
