/*
 * Drives a menu screen that searches for joinable network poker sessions, lists their hosts in up
 * to six menu slots and shows the selected session's table settings beside them. The constructor
 * builds the title, the six option slots and the caption and value panels. For a Live search, it
 * also flags a gamer who lacks online session privileges. Update runs the search as a small state
 * machine: it starts an asynchronous find, FinishRetrieve stores the result in sessions, and a
 * later Update hands that result to PopulateMenu. The up, down and trigger handlers move
 * currentMenu through the sessions list and slide the minMenu..maxMenu window, calling ResetMenu
 * to relabel slots and stats. StateChange joins the chosen session and puts a GameState in this
 * screen's place, while search and join failures show a message box and leave the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    /// <summary>
    /// Lists found sessions a window at a time: the six menuOption slots show sessions minMenu
    /// through maxMenu, so slot k holds sessions[minMenu + k]. currentMenu is a session index, not
    /// a slot index.
    /// </summary>
    public class FindGameState: BaseMenuState
    {
        // Network properties
        private AvailableNetworkSessionCollection sessions = null;

        // Display properties
        private int minMenu, maxMenu;

        // Misc properties
        private NetworkSessionType sessionType;
        /// <summary>
        /// statCaptions holds six labels and gameStats seven values. gameStats[0] shows the limit
        /// structure and has no label of its own, and gameStats[k] for k from 1 to 6 sits beside
        /// statCaptions[k - 1].
        /// </summary>
        private MenuOption[] statCaptions, gameStats;
        /// <summary>
        /// True from the moment RetrieveGames starts a find until Update sees the result in
        /// sessions and calls PopulateMenu; it keeps Update from starting a second find while one
        /// is pending.
        /// </summary>
        bool searching;
        /// <summary>
        /// Set in the constructor only for a Live search by a gamer without online session
        /// privileges; Update reads it, clears it, shows the error and leaves the screen.
        /// </summary>
        bool notAllowed = false;
        /// <summary>
        /// Decides whether Draw shows the caption and value panels; PopulateMenu sets it according
        /// to whether any session was found.
        /// </summary>
        bool foundGames = false;
        #region Initialization Methods

        /// <summary>
        /// Builds every display object up front, so later code only swaps textures on existing
        /// options. The session type chooses the title text here and, in RetrieveGames, which find
        /// call runs.
        /// </summary>
        public FindGameState(StateManager newParent, NetworkSessionType newSession): base(newParent)
        {
            // Sets the new session type
            sessionType = newSession;

            // Shows shadows
            showShadows = true;

            // Sets states
            searching = false;
            foundGames = false;

            // Creates and sets the menu title
            if (sessionType == NetworkSessionType.PlayerMatch)
                menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                    text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH,
                    Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE,
                    "Live Game", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                    Layout.MENU_TITLE_POSITION, asset);
            else
                menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                    text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH,
                    Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE,
                    "Link Game", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                    Layout.MENU_TITLE_POSITION, asset);

            // Creates the options
            menuOption = new MenuOption[6];
            // Slot 0 starts with the searching text. It is drawn before any results because
            // minMenu and maxMenu are both -1, which the draw loops map to slot 0.
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Searching...", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_POSITION[0], asset);
            // Slots 1 to 5 get no text here; until ResetMenu labels them, the draw methods show an
            // option only if its Texture is non-null and otherwise draw a half-opacity shadow at
            // its layout position.
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[3], asset);
            menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[4], asset);
            menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[5], asset);

            // Initializes the current option
            currentMenu = 0;

            // Initialize display choices     
            minMenu = -1;
            // minMenu and maxMenu are the first and last session indices on screen, and -1 means
            // nothing is listed yet. The draw loops then run once, for i = -1, which is slot 0,
            // and draw it unselected because currentMenu is 0.
            maxMenu = -1;

            // Initializes the stat captions
            statCaptions = new MenuOption[6];
            statCaptions[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Buy-In:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_FIND_STAT_CAPTION_POSITION[0], asset);
            statCaptions[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Bet:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_FIND_STAT_CAPTION_POSITION[1], asset);
            statCaptions[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Blinds:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_FIND_STAT_CAPTION_POSITION[2], asset);
            statCaptions[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Ante:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_FIND_STAT_CAPTION_POSITION[3], asset);
            statCaptions[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Game(s):", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_FIND_STAT_CAPTION_POSITION[4], asset);
            statCaptions[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Players:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_FIND_STAT_CAPTION_POSITION[5], asset);

            // Initializes the stat options
            gameStats = new MenuOption[7];
            // These initial values use the first row of each bet table, currency 0 and zero
            // counts; ResetMenu rewrites all seven textures from the selected session's
            // properties.
            gameStats[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                    Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "Limit", true, Constants.MENU_FONT_COLOR, Color.Black,
                    Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[0], asset);
            gameStats[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                    Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE,
                    BetTable.CashToString(BetTable.BUY_IN[0], 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black,
                    Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[1], asset);
            // The bet value shows an amount and twice that amount, joined by a slash.
            gameStats[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BET_AMOUNT[0], 0, 0)
                + "/" + BetTable.CashToString(BetTable.BET_AMOUNT[0] * 2, 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[2], asset);
            gameStats[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.SMALL_BLIND[0], 0, 0) +
                "/" + BetTable.CashToString(BetTable.BIG_BLIND[0], 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[3], asset);
            gameStats[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE,
                BetTable.CashToString(BetTable.ANTE[0], 0, 0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[4], asset);
            gameStats[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "0", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[5], asset);
            gameStats[6] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "0", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[6], asset);

            // Checks to see if gamer is allowed to play online
            if (sessionType == NetworkSessionType.PlayerMatch && !currentGamer.Privileges.AllowOnlineSessions)
                notAllowed = true;
            else
                notAllowed = false;

            // Update the gamer prescence
        SetPresence(GamerPresenceMode.LookingForGames);
        }
        #endregion

        #region Draw Methods

        // Override the draw method to allow for game stats to display properly
        public override void Draw()
        {
            // Base drawing runs first, so the stats panels are drawn after it.
            base.Draw();
            // Blending is switched for the panels and set back to Opaque at the end, so drawing
            // after this method does not inherit non-premultiplied blending.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            // The panels appear only after PopulateMenu has found at least one session.
            if (foundGames)
            {
                for (int i = 0; i < statCaptions.Length; i++)
                    if (statCaptions[i] != null)
                        statCaptions[i].Draw(viewMatrix, projMatrix, false, false);
                for (int i = 0; i < gameStats.Length; i++)
                    if (gameStats[i] != null)
                        gameStats[i].Draw(viewMatrix, projMatrix, false, false);
            }

            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
        }

        // Overrides the Draw Menu method to fix how the selection image works
        protected override void DrawMenu()
        {
            // i walks the session indices in the window, and i - minMenu is the slot. For example,
            // with minMenu 4 and maxMenu 9, session 4 draws in slot 0 and session 9 in slot 5.
            for (int i = minMenu; i <= maxMenu; i++)
            {
                // Ensures there is a valid option
                if (menuOption[i - minMenu].Texture != null)
                {
                    // Creates the selected option's background
                    if (i == currentMenu)
                    {
                        // glowIn chooses whether the highlight's opacity follows glowAmount or its
                        // complement, so the highlight fades one way and then back.
                        if (glowIn)
                            selected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, false, glowAmount);
                        else
                            selected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, false, 1 - glowAmount);
                        menuOption[i - minMenu].Draw(viewMatrix, projMatrix, false, false);
                    }
                    else // Creates a background for other options
                    {
                        unselected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(viewMatrix, projMatrix, false, false);
                    }
                }
            }
            // Create shadows on blank options
            if (showShadows)
            {
                // All six slots are checked, not just the window, so slots past the last listed
                // session still get a shadow.
                for (int i = 0; i < 6; i++)
                {
                    if (menuOption[i].Texture == null)
                        unselected.Draw(viewMatrix, projMatrix, Layout.MENU_POSITION[i], .5f);
                }
            }
        }

        // Overrides the Draw Rotating Menu method to fix how the selection image works
        protected override void DrawRotatingMenu()
        {
            // Tilt angle of the menu. Rotating in, it starts at 90 degrees and reaches 0 when the
            // elapsed time equals MENU_TRANSITION_TIMER. Rotating out, it runs from 0 to -120
            // degrees over the same span.
            Matrix pitch;
            if (rotateOut == false)
                pitch = Matrix.CreateRotationX(((float)Math.PI / 2) - MathHelper.ToRadians(menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 90));
            else
                pitch = Matrix.CreateRotationX(-MathHelper.ToRadians(menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 120));

            for (int i = minMenu; i <= maxMenu; i++)
            {
                // Ensures there is a valid option
                if (menuOption[i - minMenu].Texture != null)
                {
                    // Creates the selected option's background
                    if (i == currentMenu)
                    {
                        // During rotation the highlight is drawn at full opacity instead of using
                        // the glow.
                        selected.Draw(pitch, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(pitch, viewMatrix, projMatrix, false, true);
                    }
                    else // Creates a background for other options
                    {
                        unselected.Draw(pitch, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(pitch, viewMatrix, projMatrix, false, false);
                    }
                }
            }
            // Create shadows on blank options
            if (showShadows)
            {
                // Shadows on empty slots get the same pitch as the options so they tilt together.
                for (int i = 0; i < 6; i++)
                {
                    if (menuOption[i].Texture == null)
                        unselected.Draw(pitch, viewMatrix, projMatrix, Layout.MENU_POSITION[i], .5f);
                }
            }
        }
        #endregion

        #region Button Methods
        // Overrides the default Update method to check permissions and the search status
        public override void Update(GameTime gameTime)
        {
            // The permission error is handled on the first Update after construction, and clearing
            // the flag means the message is shown only once.
            if (notAllowed)
            {
                notAllowed = false;
                if (!Guide.IsVisible)
                {
                    // A failure to open the message box is ignored, so the screen still pops.
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Current player does not have " +
                        "permission to play online or does not have a current Xbox Live Gold membership. Please check your parental controls and membership details.",
                        new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception) { }
                }
                parent.Pop();
            }
            // Checks to see if the player is signed in
            else if (Gamer.SignedInGamers.Count > 0)
            {
                // Checks to see if the menu is currently searching, and populates menu based on result
                if (!searching)
                {
                    // A find starts only when none is pending and no results are held. After
                    // results arrive and are listed, sessions stays non-null, so no new search
                    // starts.
                    if (sessions == null)
                    {
                        RetrieveGames();
                        searching = true;
                    }
                }
                else if (sessions != null)
                {
                    // FinishRetrieve fills sessions when the find completes. The result reaches
                    // the menu here, on the first Update after it arrives.
                    PopulateMenu();
                    searching = false;
                }
            } 
            else // Pops out if the player is not signed in
            {
                // With no gamer signed in, the search is abandoned: any found sessions are
                // released and the screen leaves.
                if (sessions != null)
                    sessions.Dispose();
                parent.Pop();
            }
            

            // Updates the multiplayer menu
            base.Update(gameTime);
        }

        // Resets shown options
        public void ResetMenu()
        {
            // Only the visible window is relabelled: slot i - minMenu gets the host gamertag of
            // sessions[i]. This needs sessions to hold at least maxMenu + 1 entries and minMenu to
            // be 0 or more.
            for (int i = minMenu; i <= maxMenu; i++)
            {
                // Shows the host's gamertag
                menuOption[i - minMenu].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                    Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE,
                    sessions[i].HostGamertag, true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            }
            // The stats always describe sessions[currentMenu]. Property 1 picks the structure
            // text, 2 the bet table row, 3 the game choice text, and 4 is passed as the currency.
            NetworkSessionProperties properties = sessions[currentMenu].SessionProperties;
            // The stake row is checked against the shortest of the five bet tables, so one index
            // is valid for all of them. For example, lengths 6, 6, 6, 6 and 5 give 5, and a stake
            // property of 5 or more falls back to row 0.
            int betTableLength = Math.Min(Math.Min(BetTable.BUY_IN.Length, BetTable.BET_AMOUNT.Length),
                Math.Min(Math.Min(BetTable.SMALL_BLIND.Length, BetTable.BIG_BLIND.Length), BetTable.ANTE.Length));
            int stake = PropertyIndex(properties[2], betTableLength);
            // A missing currency property is read as 0.
            int currency = properties[4] ?? 0;
            // The structure text index is range-checked the same way, against the length of
            // Text.STRUCTURE.
            gameStats[0].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, Text.STRUCTURE[PropertyIndex(properties[1], Text.STRUCTURE.Length)],
                true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[1].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BUY_IN[stake],
                currency, stake), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[2].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BET_AMOUNT[stake],
                currency, stake) + "/" + BetTable.CashToString(BetTable.BET_AMOUNT[stake] * 2, currency, stake),
                    true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[3].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.SMALL_BLIND[stake],
                currency, stake) + "/" + BetTable.CashToString(BetTable.BIG_BLIND[stake],
                currency, stake), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[4].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.ANTE[stake],
                currency, stake), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[5].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, Text.GAME_CHOICE[PropertyIndex(properties[3], Text.GAME_CHOICE.Length)],
                true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            // The players value is the session's current gamer count, rebuilt each time the
            // selection moves.
            gameStats[6].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + sessions[currentMenu].CurrentGamerCount,
                true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
        }

        // Returns the session property as a table index, or the first entry if it is missing or out of range
        private static int PropertyIndex(int? value, int length)
        {
            // Examples: null gives 0, 2 with length 3 gives 2, and 3 or -1 with length 3 both give
            // 0.
            if (value.HasValue && value.Value >= 0 && value.Value < length)
                return value.Value;
            return 0;
        }

        // Override the A button pressed to prevent players from trying to enter an empty room.
        public override void Button_A_Pressed()
        {
            // There is nothing to join while the search is pending or after an empty result, so
            // the base handling is skipped.
            if (sessions == null || sessions.Count == 0)
                return;
            base.Button_A_Pressed();
        }
        
        // Overrides the Pop menu to dispose of current sessions before popping
        public override void PopMenu()
        {
            // The found-session collection is released before the base pops the menu.
            if (sessions != null)
                sessions.Dispose();
            base.PopMenu();
        }

        // Override the DownPressed method to provide a slide noise
        public override void Button_Down_Pressed()
        {
            // Navigation does nothing until at least one session is listed, which also keeps
            // ResetMenu from indexing an empty collection.
            if (sessions != null && sessions.Count > 0)
            {
                audio.PlaySound("menu-slide");
                currentMenu++;
                // Moving past the last session wraps to the first, and the window resets to the
                // first six sessions or fewer.
                if (currentMenu >= sessions.Count)
                {
                    currentMenu = 0;
                    minMenu = currentMenu;
                    maxMenu = sessions.Count - 1;
                    if (maxMenu >= 6)
                        maxMenu = 5;
                }
                // Otherwise, a step past the window's end slides the window down by one. With 8
                // sessions, window 0..5 and currentMenu 5, down gives currentMenu 6 and window
                // 1..6. From 7, it wraps to 0 with window 0..5.
                if (currentMenu > maxMenu)
                {
                    minMenu++;
                    maxMenu++;
                }
                ResetMenu();
            }
        }

        // Override the UpPressed method to provide a slide noise
        public override void Button_Up_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                audio.PlaySound("menu-slide");
                currentMenu--;
                // Moving above the first session selects the last one, placing it at the bottom of
                // the window. With 8 sessions this gives currentMenu 7 and window 2..7; with 3
                // sessions minMenu is clamped to 0, giving window 0..2.
                if (currentMenu < 0)
                {
                    currentMenu = sessions.Count - 1;
                    maxMenu = currentMenu;
                    minMenu = currentMenu - 5;
                    if (minMenu < 0) minMenu = 0;
                }
                // A step above the window's top slides the window up by one.
                if (currentMenu < minMenu)
                {
                    minMenu--;
                    maxMenu--;
                }
                ResetMenu();
            }
        }

        // Overrides the left trigger to skip a column of options
        public override void Button_Left_Trigger_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                audio.PlaySound("menu-slide");
                // The first press jumps to the top of the window. A press already at the top moves
                // back six sessions and opens a window starting there. For example, with 10
                // sessions, window 6..9 and currentMenu 6, currentMenu becomes 0 and the window
                // 0..5.
                if (currentMenu != minMenu)
                    currentMenu = minMenu;
                else
                {
                    currentMenu -= 6;
                    if (currentMenu < 0) currentMenu = 0;
                    minMenu = currentMenu;
                    maxMenu = currentMenu + 5;
                    // For short lists, the window end is clamped to the last session; with 4
                    // sessions, the window is 0..3.
                    if (maxMenu >= sessions.Count)
                        maxMenu = sessions.Count - 1;
                }
                ResetMenu();
            }
        }

        // Overrides the right trigger to skip a column of options
        public override void Button_Right_Trigger_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                audio.PlaySound("menu-slide");
                // Mirror of the left trigger. For example, with 10 sessions, window 0..5 and
                // currentMenu 5, currentMenu becomes 11, is clamped to 9, and the window becomes
                // 4..9.
                if (currentMenu != maxMenu)
                    currentMenu = maxMenu;
                else
                {
                    currentMenu += 6;
                    if (currentMenu >= sessions.Count) currentMenu = sessions.Count - 1;
                    maxMenu = currentMenu;
                    minMenu = currentMenu - 5;
                    if (minMenu < 0) minMenu = 0;
                }
                ResetMenu();
            }
        }

        // Cancel the default left option
        public override void Button_Left_Pressed() { }

        // Cancel the default right option
        public override void Button_Right_Pressed() { }

        // Overrides to join the selected session and change to a GameState
        protected override void StateChange()
        {
            // Does nothing before results arrive or when none were found.
            if (sessions != null)
            {
                if (sessions.Count <= 0)
                    return;
                // A join is tried only when the selected session reports at least one open public
                // slot.
                if (sessions[currentMenu].OpenPublicGamerSlots >= 1)
                {
                    NetworkSession session = null;

                    // This screen is popped before joining, so on success the GameState is pushed
                    // where this screen was.
                    parent.Pop();
                    try
                    {
                        // Join is the synchronous call; if it throws, session is still null.
                        session = NetworkSession.Join(sessions[currentMenu]);
                        parent.Push(new GameState(parent, session));
                    }
                    catch (Exception e)
                    {
                        if (!Guide.IsVisible)
                        {
                            try
                            {
                                Guide.BeginShowMessageBox("Error", "Could not join session: it may be full or closed. " + e.Message,
                            new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                            }
                            catch (Exception) { }
                        }
                        // session is non-null here only when Join succeeded and creating or
                        // pushing the GameState then failed.
                        if (session != null)
                            session.Dispose();
                    }
                    // The found-session collection is released whether or not the join worked.
                    sessions.Dispose();
                }
                else
                {
                    // With no open public slot, the player is told and the screen leaves without
                    // trying to join.
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            Guide.BeginShowMessageBox("Error", "Could not join session: it may be full or closed.",
                        new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                        }
                        catch (Exception) { }
                    }
                    if (sessions != null)
                        sessions.Dispose();
                    parent.Pop();
                }
            }
        }
        #endregion

        #region Network Methods
        // This starts the new sessions search.
        void RetrieveGames()
        {
            try
            {
                // A Live search passes a list holding the one local player from the profile, and a
                // system link search passes a local gamer count of 1. Search properties are null
                // in both cases, and FinishRetrieve is the completion callback.
                if (sessionType == NetworkSessionType.PlayerMatch)
                {
                    List<SignedInGamer> players = new List<SignedInGamer>(1);
                    players.Add(profile.CurrentPlayer());

                    NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, players, null, FinishRetrieve, null);
                }
                else
                    NetworkSession.BeginFind(NetworkSessionType.SystemLink, 1, null, FinishRetrieve, null);
            }
            catch (InvalidOperationException e)
            {
                // Each failure to start the search shows its own message, releases any sessions
                // and leaves the screen. The last catch takes any exception the first two do not.
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Invalid operation: " + e.Message,
                        new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception) { }
                }
                if (sessions != null)
                    sessions.Dispose();
                parent.Pop();
            }
            catch (GamerPrivilegeException e)
            {
                if (!Guide.IsVisible)
                {
                    try
                    {
                        // The privilege exception's own message is shown, with an empty string if
                        // it has none.
                        Guide.BeginShowMessageBox("Error", e.Message ?? "",
                        new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception) { }
                }
                if (sessions != null)
                    sessions.Dispose();
                parent.Pop();
            }
            catch (Exception e)
            {
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Could not find games: " + e.Message,
                        new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception) { }
                }
                if (sessions != null)
                    sessions.Dispose();
                parent.Pop();
            }
        }

        /// <summary>
        /// This is called when the BeginFind process is done.
        /// </summary>
        /// <param name="result">The result from the find</param>
        public void FinishRetrieve(IAsyncResult result)
        {
            // Any earlier result is released before it is replaced.
            if (sessions != null)
                sessions.Dispose();

            try
            {
                // Completes the retrieval and returns the sessions found
                sessions = NetworkSession.EndFind(result);
            }
            catch (Exception e)
            {
                // If completing the find fails, the player is told and the screen leaves.
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Could not find games: " + e.Message,
                    new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception) { }
                }
                if (sessions != null)
                    sessions.Dispose();
                parent.Pop();
            }
        }

        /// <summary>
        /// Populates the menu with found options, assuming a game was found.
        /// </summary>
        public void PopulateMenu()
        {
            // Update calls this only when sessions is non-null. With no sessions, minMenu and
            // maxMenu stay -1, so slot 0 is still the one drawn and receives the no-games text.
            if (sessions.Count > 0)
            {
                // Limits the amount of menu items needed to represent found sessions
                int count = sessions.Count;
                // At most six sessions fit the slots. For example, 9 sessions give count 6 and
                // window 0..5, and 2 sessions give window 0..1.
                if (count > 6) count = 6;

                // Updates the current menu range
                minMenu = 0;
                maxMenu = count - 1;

                // Sets the found game flag to true, to reveal the statistics display
                foundGames = true;

                // Resets the menu to show active sessions
                ResetMenu();
            }
            else // Update the menu items to show no games were found
            {
                // Sets the found game flag to false, to fade the statistical display
                foundGames = false;

                // Displays the "No Games Found" message
                menuOption[0].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH,
                    Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE,
                    "No Games Found", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            }
        }
        #endregion
    }
}
