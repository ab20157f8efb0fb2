/*
 * Shows a scrolling list of game names beside a panel with the selected game's rules. menuOption
 * holds six display slots. minMenu..maxMenu is the window of Text.GAME indices on screen, with
 * game i in slot i - minMenu, and currentMenu is a game index kept inside that window. Up and down
 * move one step with wrap-around, and the triggers move a page at a time. Each handler ends with
 * ResetMenu, which reloads every visible slot's name and the current game's rules.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace PokerNight
{
	public class RulesState : BaseMenuState
	{
		/// <summary>
		/// Inclusive bounds of the visible game-index window; subtracting minMenu turns a game
		/// index into a slot index.
		/// </summary>
		int minMenu, maxMenu;

		MenuOption gameRules, rulesBorder;

		public RulesState(StateManager newParent)
			: base(newParent)
		{
			showShadows = true;
			
			menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
				Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Game Rules", true, Constants.TITLE_FONT_COLOR,
				Color.Black, Vector2.Zero),
				Layout.MENU_TITLE_POSITION, asset);

			menuOption = new MenuOption[6];

			menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[0], asset);
			menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[1], asset);
			menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[2], asset);
			menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[3], asset);
			menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[4], asset);
			menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[5], asset);

			currentMenu = 0;
			minMenu = 0;
			maxMenu = 5;

			gameRules = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), Layout.GAME_RULES_POSITION, asset);
			rulesBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES),
				asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);

			// ResetMenu must run after gameRules is built, since it assigns gameRules.Texture.
			ResetMenu();

			SetPresence(GamerPresenceMode.WastingTime);
		}

		#region Draw methods
		public override void Draw()
		{
			base.Draw();
			
			graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

			rulesBorder.Draw(viewMatrix, projMatrix, false, false);
			gameRules.Draw(viewMatrix, projMatrix, false, false);

			graphics.GraphicsDevice.BlendState = BlendState.Opaque;
		}

		protected override void DrawMenu()
		{
			for (int i = minMenu; i <= maxMenu; i++)
			{
				if (menuOption[i - minMenu].Texture != null)
				{
					if (i == currentMenu)
					{
						// glowIn sets the direction of the pulse: glowAmount itself while glowing
						// in, its complement while glowing out.
						if (glowIn)
						{
							selected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, false, glowAmount);
						}
						else
						{
							selected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, false, 1 -
								glowAmount);
						}

						menuOption[i - minMenu].Draw(viewMatrix, projMatrix, false, false);
					}
					else
					{
						unselected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, 1f);
						menuOption[i - minMenu].Draw(viewMatrix, projMatrix, false, false);
					}
				}
			}

			// Any slot whose texture is null still gets a faded unselected shape at its fixed
			// layout position.
			if (showShadows)
			{
				for (int i = 0; i < Constants.MENU_OPTION_COUNT; i++)
				{
					if (menuOption[i].Texture == null)
					{
						unselected.Draw(viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
					}
				}
			}
		}

		protected override void DrawRotatingMenu()
		{
			Matrix rotation;

			if (!rotateOut)
			{
				// Rotating in goes from 90 degrees to 0 as menuTimer runs through
				// MENU_TRANSITION_TIMER; halfway through, the angle is 90 - 45 = 45 degrees.
				rotation = Matrix.CreateRotationX(MathHelper.PiOver2 - MathHelper.ToRadians((float)menuTimer.
					ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 90));
			}
			else
			{
				// Rotating out turns from 0 toward -120 degrees over the same time, so halfway
				// gives -60 degrees.
				rotation = Matrix.CreateRotationX(-MathHelper.ToRadians((float)menuTimer.ElapsedMilliseconds /
					Constants.MENU_TRANSITION_TIMER * 120));
			}

			for (int i = minMenu; i <= maxMenu; i++)
			{
				if (menuOption[i - minMenu].Texture != null)
				{
					if (i == currentMenu)
					{
						selected.Draw(rotation, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1f);
						menuOption[i - minMenu].Draw(rotation, viewMatrix, projMatrix, false, true);
					}
					else
					{
						unselected.Draw(rotation, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1f);
						menuOption[i - minMenu].Draw(rotation, viewMatrix, projMatrix, false, false);
					}
				}
			}

			if (showShadows)
			{
				for (int i = 0; i < Constants.MENU_OPTION_COUNT; i++)
				{
					if (menuOption[i].Texture == null)
					{
						unselected.Draw(rotation, viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
					}
				}
			}
		}
		#endregion

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
		}

		public void ResetMenu()
		{
			for (int i = minMenu; i <= maxMenu; i++)
			{
				// Slot i - minMenu gets game i's name, so after a window shift every slot shows
				// its new game.
				menuOption[i - minMenu].Texture = asset.LoadGameString(i);
			}

			gameRules.Texture = asset.LoadRuleString(currentMenu);
		}

		#region Event methods
		public override void Button_Down_Pressed()
		{
			audio.PlaySound("menu-slide");
			currentMenu++;

			// Wrapping past the last game restarts at game 0, with the window running from 0 to
			// the last game and capped at MENU_OPTION_COUNT - 1.
			if (currentMenu >= Text.GAME.Length)
			{
				currentMenu = 0;

				minMenu = currentMenu;
				maxMenu = Text.GAME.Length - 1;

				if (maxMenu >= Constants.MENU_OPTION_COUNT)
				{
					maxMenu = Constants.MENU_OPTION_COUNT - 1;
				}
			}

			// Stepping below the window shifts it forward by one: window 3..8 at currentMenu 8
			// becomes currentMenu 9 and window 4..9.
			if (currentMenu > maxMenu)
			{
				minMenu++;
				maxMenu++;
			}

			ResetMenu();
		}

		public override void Button_Up_Pressed()
		{
			audio.PlaySound("menu-slide");
			currentMenu--;

			// Wrapping before game 0 jumps to the last game. The window then ends there and starts
			// MENU_OPTION_COUNT - 1 earlier, clamped at 0.
			if (currentMenu < 0)
			{
				currentMenu = Text.GAME.Length - 1;

				maxMenu = currentMenu;
				minMenu = currentMenu - Constants.MENU_OPTION_COUNT + 1;

				if (minMenu < 0)
				{
					minMenu = 0;
				}
			}

			// Stepping above the window shifts it back by one.
			if (currentMenu < minMenu)
			{
				minMenu--;
				maxMenu--;
			}

			ResetMenu();
		}
		
		/// <summary>
		/// The first press jumps to the top of the window; a press already there pages back. With a
		/// width of 6 and 12 games, window 6..11 at currentMenu 6 becomes currentMenu 0 and window
		/// 0..5.
		/// </summary>
		public override void Button_Left_Trigger_Pressed()
		{
			audio.PlaySound("menu-slide");

			if (currentMenu != minMenu)
			{
				currentMenu = minMenu;
			}
			else
			{
				currentMenu -= Constants.MENU_OPTION_COUNT;

				if (currentMenu < 0)
				{
					currentMenu = 0;
				}

				minMenu = currentMenu;
				maxMenu = currentMenu + Constants.MENU_OPTION_COUNT - 1;

				if (maxMenu >= Text.GAME.Length)
				{
					maxMenu = Text.GAME.Length - 1;
				}
			}

			ResetMenu();
		}

		/// <summary>
		/// The first press goes to the bottom of the window; the next pages forward, clamped to the
		/// last game. With a width of 6 and 8 games, window 0..5 at currentMenu 5 becomes
		/// currentMenu 7 and window 2..7.
		/// </summary>
		public override void Button_Right_Trigger_Pressed()
		{
			audio.PlaySound("menu-slide");

			if (currentMenu != maxMenu)
			{
				currentMenu = maxMenu;
			}
			else
			{
				currentMenu += Constants.MENU_OPTION_COUNT;

				if (currentMenu >= Text.GAME.Length)
				{
					currentMenu = Text.GAME.Length - 1;
				}

				maxMenu = currentMenu;
				minMenu = currentMenu - Constants.MENU_OPTION_COUNT + 1;

				if (minMenu < 0)
				{
					minMenu = 0;
				}
			}

			ResetMenu();
		}
		#endregion

		#region Unused event methods
		public override void Button_Left_Pressed()
		{
		}

		public override void Button_Right_Pressed()
		{
		}
		#endregion

		#region Event handler methods
		protected override void StateChange()
		{
		}

		public override void Button_A_Pressed()
		{
		}
		#endregion
	}
}
