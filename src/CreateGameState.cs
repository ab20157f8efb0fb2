/*
 * Builds and runs the New Game setup menu of a poker game. Its rows are structure, stakes,
 * currency and game choice, plus either an opponent count or a privacy choice depending on the
 * network session type. Beside them sits a read-only panel of buy-in, bet, blind and ante figures
 * drawn from BetTable. CreateMenu fills every array for all six possible rows, and the constructor
 * then trims or reorders the option and title arrays to fit the session type. Left and right
 * presses let the base menu move a selection and then re-render the stat panel from the stakes and
 * currency indices. StateChange packs the selections into session properties, creates the network
 * session and pushes a GameState with it, or shows an error.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace PokerNight
{
	/// <summary>
	/// menuOption, menuTitle, currentMenu and menuTimer are not declared here, so they come from
	/// BaseMenuState. Indices 0 to 3 of menuOption always mean structure, stakes, currency and
	/// game. Index 4 means opponents for a Local session and privacy for PlayerMatch, and is absent
	/// for any other type. In trial mode the A press returns without calling the base handler
	/// unless the TRIAL_LIMIT, TRIAL_STAKES and TRIAL_CHOICES flags are all true for the selected
	/// structure, stakes and game. Draw uses the same three flags to show padlockLimit,
	/// padlockStakes or padlockChoice wherever a flag is false.
	/// </summary>
	public class CreateGameState : BaseMenuState
	{
		// Session Type
		private NetworkSessionType sessionType;

		// Menu Titles
		private MenuOption[] menuTitles;

		// Caption Stats
		private MenuOption[] statCaptions;

		// Game Stats
		private MenuOption[] gameStats;

		// Padlocks
		private MenuOption padlockLimit, padlockStakes, padlockChoice;

		/// <summary>
		/// The switch reads menuOption.Length and menuTitles.Length. menuTitles is assigned only in
		/// CreateMenu, so CreateMenu must already have run during base(newParent), before this
		/// body. After trimming, gamer presence is set to SettingUpMatch.
		/// </summary>
		public CreateGameState(StateManager newParent, NetworkSessionType newSession)
			: base(newParent)
		{
			// Game Session
			sessionType = newSession;

			// Remove Unused Menu Items
            switch (sessionType)
            {
                // System Link
                case NetworkSessionType.SystemLink:
                // SystemLink shares this branch with any unlisted type. Both trailing rows,
                // Opponents and Privacy, are cut, leaving 6 - 2 = 4 options.
                default:
					// Array.Resize keeps the first Length - 2 entries, indices 0 to 3, and drops
					// the tail. Both arrays must shrink by the same count so each title stays
					// paired with its option.
					Array.Resize(ref menuOption, menuOption.Length - 2);
					Array.Resize(ref menuTitles, menuTitles.Length - 2);
					break;

                // Online/Offline
                case NetworkSessionType.Local:
					// Local keeps Opponents at index 4 and cuts only Privacy, leaving five rows.
					// StateChange reads index 4 as the opponent count for this type.
					Array.Resize(ref menuOption, menuOption.Length - 1);
					Array.Resize(ref menuTitles, menuTitles.Length - 1);
					break;

                // Player Match
                case NetworkSessionType.PlayerMatch:
					// PlayerMatch keeps Privacy instead of Opponents. Entry 5 is copied over entry
					// 4, then the now-duplicate last slot is dropped, so index 4 holds Privacy.
					// StateChange treats a selection of 1 there as friends only.
					menuOption[4] = menuOption[5];
					Array.Resize(ref menuOption, menuOption.Length - 1);
					// The titles get the same move so the Privacy label sits beside the Privacy
					// option. Entry 5 was already built at caption position 4, so it needs no
					// relocation.
					menuTitles[4] = menuTitles[5];
					Array.Resize(ref menuTitles, menuTitles.Length - 1);
					break;
            }

			// Set Presence Mode
			SetPresence(GamerPresenceMode.SettingUpMatch);
		}

		// Methods
		protected override void CreateMenu()
		{
			// Menu Title
			menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "New Game", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_TITLE_POSITION, asset);

			// Menu Titles
			menuTitles = new MenuOption[6];
			// The labels for all six possible rows are built before the session type matters. The
			// constructor later trims this array in step with menuOption, so their orders must
			// match.
			menuTitles[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Structure:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_CAPTION_POSITION[0], asset);
			menuTitles[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Stakes:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_CAPTION_POSITION[1], asset);
			menuTitles[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Currency:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_CAPTION_POSITION[2], asset);
			menuTitles[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Game(s):", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_CAPTION_POSITION[3], asset);
			menuTitles[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Opponents:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_CAPTION_POSITION[4], asset);
			// The Privacy title uses caption position 4, the same spot as Opponents. At most one
			// of the two survives the constructor, and that one takes the fifth row.
			menuTitles[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Privacy:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_CAPTION_POSITION[4], asset);

			// Menu Options
			menuOption = new MenuOption[6];
			// Each option holds one pre-rendered texture per choice, and the rest of this class
			// uses the index from Selected() as the choice. Structure has four textures, taken
			// from Text.STRUCTURE 0 to 3, and its index feeds TRIAL_LIMIT and session property
			// slot 1.
			menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.STRUCTURE[0] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.STRUCTURE[1] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.STRUCTURE[2] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.STRUCTURE[3] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, Layout.MENU_CREATE_POSITION[0], asset);
			// Stakes has eleven textures showing a marker moving along a Low to High bar. Its
			// index, 0 to 10, selects entries in the BetTable arrays, the TRIAL_STAKES flags and
			// session property slot 2.
			menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ◊·········· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·◊········· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ··◊········ High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ···◊······· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ····◊······ High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·····◊····· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ······◊···· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·······◊··· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ········◊·· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·········◊· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ··········◊ High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, Layout.MENU_CREATE_POSITION[1], asset);
			// Currency has four choices. Its index is passed as the second argument of
			// BetTable.CashToString and stored in session property slot 4.
			menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< $ Dollars >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< € Euros >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< £ Pounds >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< ¥ Yen >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, Layout.MENU_CREATE_POSITION[2], asset);
			// Game choice has fifteen entries, Text.GAME_CHOICE 0 to 14. Its index feeds
			// TRIAL_CHOICES and session property slot 3.
			menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[0] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[1] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[2] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[3] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[4] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[5] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[6] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[7] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[8] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[9] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[10] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[11] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[12] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[13] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< " + Text.GAME_CHOICE[14] + " >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, Layout.MENU_CREATE_POSITION[3], asset);
			// Opponents offers 1 to 6 players at indices 0 to 5. For a Local session StateChange
			// stores the index plus one, so choosing "< 3 Players >" at index 2 stores 3.
			menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< 1 Player >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< 2 Players >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< 3 Players >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< 4 Players >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< 5 Players >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< 6 Players >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, Layout.MENU_CREATE_POSITION[4], asset);
			// Privacy has two choices, index 0 Public Game and index 1 Friends Only. It is built
			// at option position 4 for the same reason as its title.
			menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< Public Game >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< Friends Only >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, Layout.MENU_CREATE_POSITION[4], asset);
			// Stakes is the only row with canSlide set to false; the other five rows have it set
			// to true.
			menuOption[0].canSlide = true;
			menuOption[1].canSlide = false;
			menuOption[2].canSlide = true;
			menuOption[3].canSlide = true;
			menuOption[4].canSlide = true;
			menuOption[5].canSlide = true;

			// Caption Stats
			statCaptions = new MenuOption[4];
			// These captions label the stat panel, and their order matches gameStats, which holds
			// the values shown beside them. Neither array is resized, so all four pairs exist for
			// every session type.
			statCaptions[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Buy-In:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_CAPTION_POSITION[0], asset);
			statCaptions[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Bet:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_CAPTION_POSITION[1], asset);
			statCaptions[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Blinds:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_CAPTION_POSITION[2], asset);
			statCaptions[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Ante:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_CAPTION_POSITION[3], asset);

			// Game Stats
			gameStats = new MenuOption[4];
			// The first stat texts pass 0 for the stakes index and 0 for the currency index. Each
			// left or right press replaces them using the live selections.
			gameStats[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BUY_IN[0], 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_POSITION[0], asset);
			// The bet line shows a base bet and twice that amount. With a BET_AMOUNT entry of 5
			// the text is CashToString(5) + "/" + CashToString(10), each formatted by the same
			// currency and stakes indices.
			gameStats[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BET_AMOUNT[0], 0, 0) + "/" + BetTable.CashToString(BetTable.BET_AMOUNT[0] * 2, 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_POSITION[1], asset);
			// The blinds line joins the small blind and the big blind, read from separate BetTable
			// arrays at the same index, with a slash.
			gameStats[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.SMALL_BLIND[0], 0, 0) + "/" + BetTable.CashToString(BetTable.BIG_BLIND[0], 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_POSITION[2], asset);
			gameStats[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.ANTE[0], 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_CREATE_STAT_POSITION[3], asset);

			// Padlock Limit
			padlockLimit = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU_BUTTON), asset.LoadTexture(AssetManager.TEXTURE_PADLOCK), Layout.PADLOCK_MENU_LIMIT_POSITION, asset);

			// Padlock Stakes
			padlockStakes = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU_BUTTON), asset.LoadTexture(AssetManager.TEXTURE_PADLOCK), Layout.PADLOCK_MENU_STAKES_POSITION, asset);

			// Padlock Choice
			padlockChoice = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU_BUTTON), asset.LoadTexture(AssetManager.TEXTURE_PADLOCK), Layout.PADLOCK_MENU_CHOICE_POSITION, asset);
		}

		// Button A
		public override void Button_A_Pressed()
		{
			// Trial Limitations
			if (Guide.IsTrialMode && !(Constants.TRIAL_LIMIT[menuOption[0].Selected()] && Constants.TRIAL_STAKES[menuOption[1].Selected()] && Constants.TRIAL_CHOICES[menuOption[3].Selected()]))
				return;

			// Handle Base Menu
			base.Button_A_Pressed();
		}

		// Button Left
		public override void Button_Left_Pressed()
		{
			// Handle Base Menu
			base.Button_Left_Pressed();

			// Menu Slide
			if (currentMenu == 1)
				audio.PlaySound("menu-slide");

			// Display Game Stats
			int option = menuOption[1].Selected();
			// The slide sound above plays only when currentMenu is 1, the index of the stakes row
			// in menuOption. The stat panel, however, is rebuilt after every left press, whatever
			// row moved. The stakes index serves both as the BetTable index and as the third
			// CashToString argument, and the currency index is the second.
			int currency = menuOption[2].Selected();

			// Each assignment renders a fresh outlined texture and replaces the previous one on
			// the stat entry. The four lines mirror the layout first built in CreateMenu.
			gameStats[0].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BUY_IN[option], currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
			// For example, with stakes index 3 and BET_AMOUNT[3] equal to 20, this renders
			// CashToString(20, currency, 3) + "/" + CashToString(40, currency, 3).
			gameStats[1].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BET_AMOUNT[option], currency, option) + "/" + BetTable.CashToString(BetTable.BET_AMOUNT[option] * 2, currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
			// Blinds and ante below follow the same pattern, always indexed by the stakes
			// selection and never by structure or game choice.
			gameStats[2].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.SMALL_BLIND[option], currency, option) + "/" + BetTable.CashToString(BetTable.BIG_BLIND[option], currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
			gameStats[3].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.ANTE[option], currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
		}

		// Button Right
		public override void Button_Right_Pressed()
		{
			// Handle Base Menu
			base.Button_Right_Pressed();

			// Menu Slide
			if (currentMenu == 1)
				audio.PlaySound("menu-slide");

			// Display Game Stats
			int option = menuOption[1].Selected();
			// After the base call this body is the same as Button_Left_Pressed, so the panel is
			// recomputed from the new stakes and currency selections.
			int currency = menuOption[2].Selected();

			// These four assignments repeat the left handler word for word, so any change to a
			// stat text has to be made in both handlers to keep left and right presses showing the
			// same figures.
			gameStats[0].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BUY_IN[option], currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
			gameStats[1].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BET_AMOUNT[option], currency, option) + "/" + BetTable.CashToString(BetTable.BET_AMOUNT[option] * 2, currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
			gameStats[2].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.SMALL_BLIND[option], currency, option) + "/" + BetTable.CashToString(BetTable.BIG_BLIND[option], currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
			gameStats[3].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.ANTE[option], currency, option), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
		}

		// Draw
		public override void Draw()
		{
			// Handle Base Draw
			base.Draw();

			// XNA Render States
			graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
			// Standard alpha blending, so the outlined text and padlocks blend over the scene
			// behind them.
			// The depth test stays on while depth writes are off. That way the transparent edges
			// of one label never hide another drawn later.
			graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

			// Menu Titles
			if (menuTimer.IsRunning == false)
			{
				// Each loop runs to the array's current length, so rows trimmed by the constructor
				// get no title drawn. While menuTimer is running, nothing in the title, caption or
				// stat panels appears.
				for (int i = 0; i < menuTitles.Length; i++)
					if (menuTitles[i] != null)
						menuTitles[i].Draw(viewMatrix, projMatrix, false, false);
			}

			// Caption Stats
			if (menuTimer.IsRunning == false)
			{
				// The caption array is never resized, so all four captions draw for every session
				// type.
				for (int i = 0; i < statCaptions.Length; i++)
					if (statCaptions[i] != null)
						statCaptions[i].Draw(viewMatrix, projMatrix, false, false);
			}

			// Game Stats
			if (menuTimer.IsRunning == false)
			{
				// Stat values draw after their captions, using whatever textures the last left or
				// right press produced, or the index 0 texts from CreateMenu before any press.
				for (int i = 0; i < gameStats.Length; i++)
					if (gameStats[i] != null)
						gameStats[i].Draw(viewMatrix, projMatrix, false, false);
			}

			// Lock Limit (Padlock)
			if (menuTimer.IsRunning == false && Guide.IsTrialMode)
			{
				// Padlock Limit
				if (!Constants.TRIAL_LIMIT[menuOption[0].Selected()])
					padlockLimit.Draw(viewMatrix, projMatrix, false, 1.0f);

				// Padlock Stakes
				if (!Constants.TRIAL_STAKES[menuOption[1].Selected()])
					padlockStakes.Draw(viewMatrix, projMatrix, false, 1.0f);

				// Padlock Choice
				if (!Constants.TRIAL_CHOICES[menuOption[3].Selected()])
					padlockChoice.Draw(viewMatrix, projMatrix, false, 1.0f);
			}

			// XNA Render States
			graphics.GraphicsDevice.BlendState = BlendState.Opaque;
			// Blending is switched back off and depth writing back on after this draw.
			graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
		}

		// State Change
		protected override void StateChange()
		{
			// Any exception from building the properties or creating the session lands in the
			// outer catch. That catch calls EnterState, then shows the exception message, so the
			// failure does not leave this method.
			try
			{
				// Random Numbers
				Random rand = new Random();

				// Session Properties
				NetworkSessionProperties netSettings = new NetworkSessionProperties();

				// NetworkSessionProperties holds eight nullable integer slots that travel with the
				// session and can be matched by session searches. Slot 0 is fixed at 0 here, and
				// any slot not assigned stays null.
				netSettings[0] = 0;									// Session Type (Game/Tournament)
				// Property slots do not follow menu order. Structure, stakes and game go to slots
				// 1, 2 and 3, while currency, which is menu index 2, goes to slot 4.
				netSettings[1] = menuOption[0].Selected();			// Selected Structure
				netSettings[2] = menuOption[1].Selected();			// Selected Stakes
				netSettings[3] = menuOption[3].Selected();			// Selected Game(s)
				netSettings[4] = menuOption[2].Selected();			// Selected Currency
				// Slot 6 starts at 0 and is overwritten only for a Local session, where it carries
				// the opponent count.
				netSettings[6] = 0;									// Max Opponents

				// Null Session
				NetworkSession session;

				// Player List
				List<SignedInGamer> players = new List<SignedInGamer>(1);
				// The session is created for a single local gamer, whoever profile.CurrentPlayer
				// returns. For PlayerMatch, Friends Only passes MAX_PLAYER_COUNT - 1 as the
				// private slot count, so all slots but one are private; a public match reserves
				// none.
				players.Add(profile.CurrentPlayer());

				// Player Match
                if (sessionType == NetworkSessionType.PlayerMatch)
				{
					// Session Privacy
					if (menuOption[4].Selected() == 1)
						session = NetworkSession.Create(NetworkSessionType.PlayerMatch, players, Constants.MAX_PLAYER_COUNT, Constants.MAX_PLAYER_COUNT - 1, netSettings);		// Friends Only
					else
						session = NetworkSession.Create(NetworkSessionType.PlayerMatch, players, Constants.MAX_PLAYER_COUNT, 0, netSettings);														// Open Match
				}

				// System Link
				else if (sessionType == NetworkSessionType.SystemLink)
				{
					// System link reserves no private slots and reads no opponent or privacy row,
					// since the constructor removed both for this type.
					session = NetworkSession.Create(NetworkSessionType.SystemLink, players, Constants.MAX_PLAYER_COUNT, 0, netSettings);
				}

				// Online/Offline
				else
				{
					// Maximum Opponents
					netSettings[6] = menuOption[4].Selected() + 1;
					// A Local session allows at most one gamer and no private slots. The opponent
					// count goes into slot 6 as the selection plus one, so index 0 ("< 1 Player
					// >") stores 1 and index 5 stores 6.
					session = NetworkSession.Create(NetworkSessionType.Local, players, 1, 0, netSettings);
				}

				// Check for Valid Session
				if (session != null)
				{
					// Allow New Players to Join
					session.AllowHostMigration = true;
					// Host migration and join in progress are enabled on any session that was
					// created, before it is handed to the new GameState through parent.Push. If
					// Create returned null instead, a generic error box is shown, unless the Guide
					// is already visible.
					session.AllowJoinInProgress = true;

					// Change State
					parent.Push(new GameState(parent, session));
				}

				else if (!Guide.IsVisible)
					Guide.BeginShowMessageBox("Unknown Error", "Could not create network session.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
			}

			// Handle Exception
			catch (Exception ex)
			{
				// Back to Menu
				EnterState();

				// Error Message
				if (!Guide.IsVisible)
				{
					// Guide.BeginShowMessageBox throws when the Guide is already showing. The
					// IsVisible check covers that case, and this inner try swallows any other
					// failure so the catch block itself cannot throw.
					try
					{
						// Display Error
						Guide.BeginShowMessageBox("Error", "Could not create session: " + ex.Message, new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
					}

					// Message Display Failed; Do Nothing
					catch (Exception) { }
				}
			}
		}
	}
}
