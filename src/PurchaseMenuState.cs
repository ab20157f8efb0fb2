/*
 * Shows a purchase prompt with Purchase and Exit options above a bordered text panel. While the
 * game stays in trial mode, Update hands off to the base menu handling, and StateChange either
 * opens the marketplace for the stored player or exits. Once trial mode ends, the screen pops
 * itself. If it was opened for an invite, it then pushes an InviteState for the stored gamer in
 * its place.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace PokerNight
{
	public class PurchaseMenuState : BaseMenuState
	{
		/// <summary>
		/// Read only when invite is true; the two-argument constructor leaves it null.
		/// </summary>
		SignedInGamer gamer;
		PlayerIndex player;

		MenuOption purchase, purchaseBorder;

		bool invite;

		public PurchaseMenuState(StateManager newParent, PlayerIndex newPlayer)
			: this(newParent, newPlayer, false, null)
		{
		}

		public PurchaseMenuState(StateManager newParent, PlayerIndex newPlayer, bool invited, SignedInGamer newGamer)
			: base(newParent)
		{
			player = newPlayer;
			gamer = newGamer;

			invite = invited;

			SetPresence((GamerPresenceMode)54);
		}

		protected override void CreateMenu()
		{
			menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Want More?", true, Constants.TITLE_FONT_COLOR,
				Color.Black, Vector2.Zero),
				Layout.MENU_TITLE_POSITION, asset);

			menuOption = new MenuOption[2];

			menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
			text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
			Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Purchase", true, Constants.MENU_FONT_COLOR,
			Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[0], asset);
			menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
			text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
			Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Exit", true, Constants.MENU_FONT_COLOR,
			Color.Black, new Vector2(0, 0)), Layout.MENU_POSITION[1], asset);

			purchase = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES),
				text.CreateTextOutline(FontType.MENU, Constants.RULES_WIDTH, Constants.RULES_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.RULES_FONT_SIZE, Text.PURCHASE, false,
				Constants.MENU_FONT_COLOR, Color.Black, new Vector2(0, 0)), Layout.GAME_RULES_POSITION, asset);
			purchaseBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES),
				asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);
		}

		#region Draw methods
		/// <summary>
		/// The panel is drawn after the base menu with non-premultiplied blending, the border
		/// before the text so the text sits on top. Resetting to Opaque keeps later drawing from
		/// being blended.
		/// </summary>
		public override void Draw()
		{
			base.Draw();

			graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

			purchaseBorder.Draw(viewMatrix, projMatrix, false, false);
			purchase.Draw(viewMatrix, projMatrix, false, false);

			graphics.GraphicsDevice.BlendState = BlendState.Opaque;
		}
		#endregion

		#region Event handler methods
		public override void Update(GameTime gameTime)
		{
			if (!Guide.IsTrialMode)
			{
				// Pop comes first so that the InviteState takes this screen's place. base.Update
				// is skipped on this path, so no menu input is handled after the pop.
				parent.Pop();

				if (invite)
				{
					parent.Push(new InviteState(parent, gamer));
				}
			}
			else
			{
				base.Update(gameTime);
			}
		}

		protected override void StateChange()
		{
			switch (currentMenu)
			{
				case 0:
					try
					{
						pushMenu = false;

						// The privilege failure is thrown so that it shares one error path below
						// with any exception from the gamer lookup or the marketplace call.
						if (!Gamer.SignedInGamers[player].Privileges.AllowPurchaseContent)
						{
							throw new GamerPrivilegeException();
						}

						// Guide calls are made only while the Guide is not already showing, both
						// here and in the error path.
						if (!Guide.IsVisible)
						{
							Guide.ShowMarketplace(player);
						}
					}
					catch (Exception)
					{
						if (!Guide.IsVisible)
						{
							try
							{
								Guide.BeginShowMessageBox("Error",
									"Could not open marketplace: you may not have permission to purchase this game or may not be signed in.",
									new String[] { "Ok" },
									0,
									MessageBoxIcon.Error, null, null);
							}
							catch (Exception)
							{
							};
						}
					}
					break;
				case 1:
					parent.Exit();
					break;
			}
		}
		#endregion
	}
}
