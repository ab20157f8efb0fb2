#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using System.Diagnostics;
#endregion

namespace PokerNight
{
    /******************************
     * This class handles the main
     * game-playing logic
     ******************************/
    public class GameState : BaseState, GameInterface
    {
        #region Variable declarations
        /// <summary>
        /// Incremented once per Draw call and set back to zero each time fpsTimer passes a full
        /// second, so it holds the number of frames drawn so far in the current second.
        /// </summary>
        private int fpsCount;
        private Stopwatch fpsTimer;

        //Array for player ready status
        private bool[] ready,
            isDiscard;

        //Array containing players
        public Player[] players;
        /// <summary>
        /// One tray per seat, built in InitBetting. PlayerJoined binds each seated player's
        /// trayCallback to the SetAmount of the tray at the same seat index.
        /// </summary>
        public ChipTray[] chipTrays;

        //Pot with sub-pots
        public Pot pot;

        //Type of current game and wild card
        public GameType gameType;
        /// <summary>
        /// Wild option for the hand in play. For baseball NewGame forces this to NO_WILDS and
        /// carries the player's choice in sevenOut instead.
        /// </summary>
        public Wild wildType;

        //Card visibility and type of discard
        private Visibility currentVisible;
        /// <summary>
        /// Set by PickCard and read by DiscardCallback: LOW_HAND turns the marked cards into the
        /// subhand, REPLACE draws a new face-down card for each discard, and DISCARD only removes
        /// the cards.
        /// </summary>
        private SelectionType discardType;

        //Deck object for drawing
        private Deck deck;

        //Current game object and state
        private BaseGame currentGame;
        /// <summary>
        /// Substate that drives UpdateSubstate, input handling, camera choice and drawing. The
        /// public hooks called by the game object (Deal, Bet, PickCard, Ante, Showdown and the
        /// rest) set it, PlayerOut can jump it to SHOWDOWN, and HandOver returns it to GAME_SELECT.
        /// </summary>
        private Substate currentState;

        //Integer for selecting game/player/wild
        private int currentSelection,
            currentWild,
            currentPlayer,
            dealer,
            localPlayerID,
            localIndex,
            minDiscard,
            maxDiscard,
            discardCount,
            handSize;

        //Timers for Substates, AI clock, and card animations
        private Stopwatch stateTimer,
            aiTimer;
        /// <summary>
        /// Per-seat timers that keep showDraw[i] true for SHOW_DRAW_TIMER milliseconds after a card
        /// is dealt to that seat; UpdateAvatars stops them when the time runs out.
        /// </summary>
        private Stopwatch[] drawTimer;

        //Callback function and game-over bool
        private SpitCall spitCallback;
        /// <summary>
        /// gameOver is raised by PlayerOut once one or no players remain; hasBlinds makes the blind
        /// buttons draw; hideHand keeps a lone winner's cards face down; isRaising swaps the action
        /// pad for amount entry; timerBypass makes UpdateSubstate act on its next call without
        /// waiting for its timers; exiting makes UpdatePause quit once the pause transition ends.
        /// </summary>
        private bool gameOver,
            hasBlinds,
            hasDiscarded,
            hideHand,
            isRaising,
            timerBypass,
            exiting;
        /// <summary>
        /// Baseball option picked at game select. LocalSelectCallback sends it in the wild byte (1
        /// for true, 0 for false), and NewGame restores it by checking whether that wild value is
        /// NO_WILDS.
        /// </summary>
        public bool sevenOut;

        //Hand count used for rotation
        public int handCount;
        /// <summary>
        /// True while a seat's dealt-card model above the table should be drawn; UpdateAvatars
        /// clears it when that seat's drawTimer runs out, and HandOver clears all of them.
        /// </summary>
        private bool[] showDraw;
        /// <summary>
        /// Number of other players seated since the last HandOver. PlayerJoined also adds one to
        /// the PLAYERS profile stat for each; HandOver subtracts this count from that stat when the
        /// local player busts and then resets it.
        /// </summary>
        private int newFacedPlayers;

        //Pause bool, menu selection, and rotation bool
        private bool paused;
        /// <summary>
        /// Index into pauseOptions: 0 resumes play and 1 cashes out (see Button_A_Pressed). Up and
        /// Down wrap it around both ends.
        /// </summary>
        private int pauseMenu;
        /// <summary>
        /// Direction of the pause transition: false rotates the menu in, true rotates it out, and
        /// UpdatePause clears paused once an outward rotation finishes.
        /// </summary>
        private bool rotateOut;

        //Pause transition timer
        private Stopwatch pauseTimer;

        //Game rules for ingame display and menu
        private MenuOption gameRules,
            rulesBorder,
            pauseGame,
            pauseGameBorder,
            buttonYPurchase,
            buttonYPurchaseText;

        //Player statistics
        private MenuOption[] statCaptions,
            gameStats;

        //Game, action, and textures for player/pot display
        private Texture2D[] actions,
            borders,
            potBorders,
            cardTextures,
            handCardTextures;

        //Player rank and border models
        private BasicModel[] handRankModels,
            subhandRankModels,
            actionModels,
            drawCardModels;

        //Models for players' and community cards
        private BasicModel[][] cardModels;
        /// <summary>
        /// Five shared-card slots filled from the left by DealCallback(); a null texture marks a
        /// free slot, and NewGame sets every slot back to null.
        /// </summary>
        private BasicModel[] communityModels;
        /// <summary>
        /// Wild-card overlay drawn over the first community slot in Spit, with its colour pulsing
        /// through the glowAmountCard cycle.
        /// </summary>
        private BasicModel wildModel;

        //Display models, player pots
        private MenuOption waitingText;
        /// <summary>
        /// Floating text panels for the game name, wild option, pai gow prompt, discard prompt and
        /// baseball rule, plus the dealer and blind badges; the badges are moved per hand to the
        /// seat's offset from localIndex.
        /// </summary>
        private BasicModel gameText,
            wildText,
            paigowText,
            discardText,
            sevenText,
            selection,
            dealerButton,
            sbButton,
            bbButton;
        /// <summary>
        /// potAmount has one text panel per possible subpot (MAX_PLAYER_COUNT - 1). potButtons
        /// holds six icons, the first one chosen by currency; DrawGUI uses them both as subpot
        /// labels and as trophies beside winners at showdown.
        /// </summary>
        private BasicModel[] potAmount,
            potButtons;

        //Models for floating text
        private BasicModel[] borderModels,
            potModels;
        /// <summary>
        /// betModel shows the amount to bet or raise, betText and raiseText label it, and betBorder
        /// frames it; all are drawn only in the BET substate.
        /// </summary>
        private BasicModel gameBorder,
            wildBorder,
            betModel,
            betText,
            raiseText,
            betBorder;

        //Pads for in-game actions
        private Pad pad;
        /// <summary>
        /// Amount-entry pad drawn instead of pad while isRaising is set; the arrow buttons move
        /// betMultiplier while it is shown.
        /// </summary>
        private BetPad betPad;

        //Controller buttons
        private BasicModel buttonA,
            buttonB,
            buttonY,
            buttonUpDown,
            buttonLeftRight,
            buttonUpDownGlow,
            buttonLeftRightGlow,
            buttonASelectText,
            buttonAConfirmText,
            buttonADealText,
            buttonBText,
            buttonYDiscardText,
            buttonYStandText,
            buttonYSetHandText;

        //Menus
        private MenuOption selected,
            unselected,
            pauseTitle;
        /// <summary>
        /// Two entries, resume and cash out; pauseMenu indexes this array and its wrap limits use
        /// its length.
        /// </summary>
        private MenuOption[] pauseOptions;

        //Models
        private Model tableModel,
            chairModel,
            roomModel;
        /// <summary>
        /// Shadow overlay for the room, drawn right after the room meshes with ROOM_ALPHA
        /// transparency.
        /// </summary>
        private BasicModel shadowModel;
        /// <summary>
        /// Chip models loaded for the table; the trays in InitBetting load their own chip set.
        /// </summary>
        private Model[] chipModels;

        //Camera Views
        private Camera[] playerCamera;
        /// <summary>
        /// tableCamera looks straight down on the table and sets tableView outside betting and card
        /// selection; pauseCamera is fixed, so its view matrix is built once in the constructor.
        /// </summary>
        private Camera tableCamera,
            pauseCamera;

        //View update matrix
        private Matrix tableView,
            pauseView;

        //Padlock model
        private BasicModel padlock;

        //Used to rotate player textures
        private Quaternion[] playerViews;

        //Image Alpha
        bool glowInCard,
            glowWaitCard;
        /// <summary>
        /// Card glow phase from 0 up to WILD_GLOW_RESET, driven by UpdateGlow; glowInCard gives the
        /// fade direction and glowWaitCard marks the hold at full colour.
        /// </summary>
        float glowAmountCard;
        /// <summary>
        /// Direction of the menu glow: true fades the highlight in with glowAmount, false fades it
        /// out with 1 - glowAmount.
        /// </summary>
        bool glowIn;
        /// <summary>
        /// Menu glow phase from 0 up to MENU_GLOW_RESET, advanced once per Update by UpdateGlow;
        /// Button_Start_Pressed resets it so each pause starts from a dim highlight.
        /// </summary>
        float glowAmount;

        #region Avatar Variables
        //Matrix for hand animation
        private Matrix avatarHandMatrix;

        //Avatar light vector
        private Vector3 avatarLight = new Vector3(0.0f, 15.0f, 0.0f);
        #endregion

        //Network session and console player information
        private NetworkSession session;
        /// <summary>
        /// Null in local sessions and until the network session reports the local gamer joining.
        /// Every SendData call and the read loop in UpdateNetworking go through it.
        /// </summary>
        private LocalNetworkGamer localGamer;
        /// <summary>
        /// Shared writer for all outgoing packets; each packet is written field by field and sent
        /// straight away, and the field order must match the reads in UpdateNetworking.
        /// </summary>
        private PacketWriter packetWriter;
        /// <summary>
        /// Shared reader filled by ReceiveData for each incoming packet in UpdateNetworking.
        /// </summary>
        private PacketReader packetReader;

        #region Avatar Animation
        /// <summary>
        /// Avatar arrays are indexed by seat, like players. A null avatarRenderer entry means that
        /// seat has no avatar to draw.
        /// </summary>
        private AvatarDescription[] avatarDesc;
        /// <summary>
        /// World matrices for each seat's avatar.
        /// </summary>
        private Matrix[] avatarWorld;
        /// <summary>
        /// False while a seat plays a one-shot animation, true for looping idle animations; set by
        /// UpdateAnimation.
        /// </summary>
        private bool[] avatarLoop;
        /// <summary>
        /// Renderers built from each seat's avatar description once it is known to be valid; they
        /// are created in InitLocalGame, InitNewAIPlayer, SetLocalAvatar and the AVATAR packet
        /// handler.
        /// </summary>
        private AvatarRenderer[] avatarRenderer;
        /// <summary>
        /// Per-seat expression animation, updated every frame in UpdateAvatars and passed to the
        /// renderer in DrawAvatars.
        /// </summary>
        private AvatarAnimation[] avatarAnim;
        /// <summary>
        /// Body animation player per seat, replaced by UpdateAnimation each time the seat's
        /// animState changes.
        /// </summary>
        private Animation.AnimationPlayer[] avatarPlayer;
        /// <summary>
        /// World-space bone matrices per seat, rebuilt every frame by BonesToWorldSpace and used to
        /// attach hand cards to the avatar.
        /// </summary>
        private List<Matrix>[] avatarBones;
        /// <summary>
        /// Started only for one-shot animations; once it passes the clip length, UpdateAvatars
        /// switches the seat back to an idle animation.
        /// </summary>
        private Stopwatch[] avatarTimer;
        #endregion
        #endregion
        #region Betting variables
        /// <summary>
        /// Seven large card models per seat that are drawn in the avatar's hand. Dealt down or
        /// blind cards fill the first free slot, and folds, discards and HandOver set the slots
        /// back to null.
        /// </summary>
        private BasicModel[][] handCards;
        /// <summary>
        /// Table settings read from the session properties in the constructor; they index BetTable
        /// rows, game lists and profile stats.
        /// </summary>
        public NSStakeType currentStakes;
        /// <summary>
        /// Limit structure; it decides how raises are sized in Button_A_Pressed and clamped in
        /// UpdateBetModel and UpdatePad.
        /// </summary>
        public NSLimitType currentLimit;
        /// <summary>
        /// Currency of the table; it picks the pot icon and the CashToString format, and yen makes
        /// the chip trays use their yen flag.
        /// </summary>
        public NSCurrency currentCurrency;
        /// <summary>
        /// Index of the game list used with Constants.GAME_CHOICES, GAME_ROTATION and the stat
        /// panel.
        /// </summary>
        public NSGameType currentGameChoices;

        //Local variable for game rotation setting
        public bool gameRotation;

        /* Multiplier for spread-limit/no-limit
         * bet sizes. If multiplier is 1, normal
         * bet size used for current limit-type
         */
        public long betMultiplier;

        //Local bankroll-based variables
        public bool busted;
        /// <summary>
        /// Fixed bet size for the current round: betAmount while there is no pot or pot.roundCount
        /// is 2 or less, otherwise tierAmount. With betAmount 10 this gives 10 early in the hand
        /// and 20 from round 3 on.
        /// </summary>
        public long BetAmount {
            get {
                if (pot == null || pot.roundCount <= 2) {
                    return betAmount;
                }
                else {
                    return tierAmount;
                }
            }
        }
        /// <summary>
        /// Amounts loaded from BetTable for the chosen stakes in InitBetting. The ante doubles as
        /// the minimum bankroll to deal a hand and to avoid busting in HandOver.
        /// </summary>
        public long anteAmount;
        /// <summary>
        /// Small blind posted in Ante.
        /// </summary>
        public long sbAmount;
        /// <summary>
        /// Big blind; it is also the stack a seat needs to take part in blinds and to avoid being
        /// pruned by PrunePlayers.
        /// </summary>
        public long bbAmount;
        /// <summary>
        /// Smallest chip value, passed to each chip tray and to every new Pot.
        /// </summary>
        public long betUnit;
        /// <summary>
        /// Bring-in amount from BetTable; Bet passes the table value directly to pot.NewRound.
        /// </summary>
        public long bringInAmount;
        /// <summary>
        /// Starts at 1 so the first AI created by InitNewAIPlayer is named "Player 2" after the
        /// local "Player 1"; replacement AIs keep counting upwards.
        /// </summary>
        public int aiPlayerCount = 1;
        /// <summary>
        /// Starting stack for every seat, and the baseline QuitGame subtracts to record earnings.
        /// </summary>
        public long buyInAmount;
        /// <summary>
        /// Second-tier bet, set to twice betAmount in InitBetting and returned by BetAmount in
        /// later rounds.
        /// </summary>
        public long tierAmount;
        /// <summary>
        /// First-tier bet size from BetTable.BET_AMOUNT.
        /// </summary>
        public long betAmount;
        #endregion

        /// <summary>
        /// The order of the set-up steps matters: InitGraphics fills playerViews before the seat
        /// cameras use it, the card model arrays exist before players are created, InitAnimation
        /// allocates the avatar arrays that InitLocalGame writes into, and InitBetting sets
        /// buyInAmount and the chip trays before any player joins.
        /// </summary>
        public GameState(StateManager newParent, NetworkSession newSession)
            : base(newParent)
        {
            #region Graphics rendering
            //Initialize graphics view and matrices
            InitGraphics();
            #endregion

            #region Local game initialization
            //Initialize local dealer and player information
            fpsCount = 0;
            // Frame-rate timer checked at the top of every Draw call.
            fpsTimer = new Stopwatch();
            fpsTimer.Start();
            exiting = false;
            // Seat 0 deals first; in a network game the INDEX or SYNC packet from the host
            // replaces this value.
            dealer = 0;
            localPlayerID = 0;
            // Local seat until PlayerJoined sees the local ID and moves it; NSGamerJoined and the
            // INDEX packet can change it for network guests.
            localIndex = 0;
            // The local seat acts first at game select.
            currentPlayer = localIndex;
            #endregion

            #region Game substate and gamemode initialization
            //Initialize first substate, emitted visibility, and game rules
            currentState = Substate.GAME_SELECT;
            // Default visibility for cards dealt before the game object sets another one through
            // Deal or DealSpitable.
            currentVisible = Visibility.UP;
            // Table settings come from session property slots 2 (stakes), 1 (limit), 4 (currency)
            // and 3 (game list); slot 6 holds the AI count for local games.
            currentStakes = (NSStakeType)newSession.SessionProperties[2].Value;
            currentLimit = (NSLimitType)newSession.SessionProperties[1].Value;
            currentCurrency = (NSCurrency)newSession.SessionProperties[4].Value;
            currentGameChoices = (NSGameType)newSession.SessionProperties[3].Value;
            // currentSelection is still 0 here, so the first game of the chosen list is
            // preselected.
            gameType = Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection];
            // With rotation on, the dealer cannot choose the game after the first hand (see
            // Button_A_Pressed and DrawGUI).
            gameRotation = Constants.GAME_ROTATION[(int)currentGameChoices];
            #endregion

            #region Network information
            //Initialize Network Session
            session = newSession;
            // Indexed by seat; a seat counts as done for the current deal, bet or discard round
            // once its flag is set.
            ready = new bool[Constants.MAX_PLAYER_COUNT];
            // Indexed by card position in the local hand; true marks a card selected for discard
            // or for the pai gow low hand.
            isDiscard = new bool[Constants.MAX_CARD_COUNT];
            // Discard settings are reset again by PickCard each time a selection round starts.
            discardType = SelectionType.DISCARD;
            discardCount = 0;
            minDiscard = 0;
            maxDiscard = 0;

            //Variables for setting bets
            timerBypass = false;
            paused = false;
            hasBlinds = false;
            localGamer = null;
            #endregion

            // stateTimer paces UpdateSubstate with the STATE_TIMER entry for the current substate;
            // aiTimer delays AI bets by AI_TIMER in local play.
            stateTimer = new Stopwatch();
            aiTimer = new Stopwatch();
            // Both glow cycles start at zero and fade in.
            glowAmountCard = 0.0f;
            glowWaitCard = false;
            glowInCard = true;
            glowAmount = 0.0f;
            glowIn = true;
            // Times the rotation of the pause menu in and out; UpdatePause watches it.
            pauseTimer = new Stopwatch();
            // One flag per seat for drawing the dealt-card model; all start hidden.
            showDraw = new bool[Constants.MAX_PLAYER_COUNT];
            newFacedPlayers = 0;

            #region Avatar hand initialization
            //Initialize hand matrix and textures
            avatarHandMatrix = Matrix.CreateScale(1.0f / 39.37f) *
                Matrix.CreateRotationY(MathHelper.PiOver4) *
                Matrix.CreateRotationX(-0.15f) *
                Matrix.CreateRotationZ(-MathHelper.PiOver4);
            #endregion

            #region Floating-text models and textures
            //Initialize floating-text models
            gameBorder = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_GAME_BORDER), Layout.GAME_POSITION);
            // Border behind the wild or baseball panel; HandOver moves it back to WILD_POSITION.
            wildBorder = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_GAME_BORDER), Layout.WILD_POSITION);

            //Load player borders
            borders = asset.LoadBorders();
            // One border per seat, later given the texture that matches the seat's visible hand
            // size in DrawGUI.
            borderModels = new BasicModel[Constants.MAX_PLAYER_COUNT];
            // One draw timer per seat, started by DealCallback whenever a card goes to that seat.
            drawTimer = new Stopwatch[Constants.MAX_PLAYER_COUNT];
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT; i++) {
                // Every border starts with borders[0] at its seat's layout slot; PlayerJoined
                // moves it to the seat's offset from the local player.
                borderModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BORDER), projMatrix, borders[0], Layout.PLAYER_BORDER_POSITION[i]);
                drawTimer[i] = new Stopwatch();
            }

            //Initialize player pots
            pot = new Pot(new Player[0], 0, 0);
            // Pot border texture 0 is the plain one; NewGame and HandOver return potModels[0] to
            // it.
            potBorders = asset.LoadPotBorders();
            // At most MAX_PLAYER_COUNT - 1 subpots can be shown, so pot panels and amounts use
            // that size.
            potModels = new BasicModel[Constants.MAX_PLAYER_COUNT - 1];
            potAmount = new BasicModel[Constants.MAX_PLAYER_COUNT - 1];
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT - 1; i++) {
                potModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_POT), projMatrix, potBorders[0], Layout.POT_BORDER_POSITION[i]);
                // Amount panels start with no texture; UpdatePots writes the text for each subpot
                // that exists.
                potAmount[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.POT_POSITION[i]);
            }
            // Frame around the bet amount during BET, tinted green while raising.
            betBorder = new BasicModel(asset.LoadModel(AssetManager.MODEL_POT), projMatrix, potBorders[0], Layout.BET_BORDER_POSITION);
            // Run here against the placeholder pot with no players so each potAmount slot past the
            // existing subpots starts with a null texture.
            UpdatePots();
            #endregion

            #region 3D Model and camera initialization
            // Camera for the GUI view matrix built each Draw call; the scene itself uses
            // tableView.
            camera = new Camera(new Vector3(0, 0, 200.0f), Quaternion.Identity,false);
            // Pause camera pitched by a quarter turn; it never moves afterwards, so its view
            // matrix is built once.
            pauseCamera = new Camera(new Vector3(0.0f, 0.0f, 60.0f), Quaternion.CreateFromYawPitchRoll(0.0f, MathHelper.PiOver2, 0.0f), true);
            // View matrix for the pause menu, statistics and rules panels.
            pauseView = Matrix.CreateFromQuaternion(pauseCamera.getRotation()) * Matrix.CreateTranslation(-pauseCamera.getPosition());
            #endregion


            #region Player and card initialization
            //Initialize textures and player array
            cardTextures = asset.LoadDeckSmall();
            // Small card faces are used for table and community cards, large ones for avatar hand
            // cards and dealt-card models.
            handCardTextures = asset.LoadDeckLarge();
            // Fixed-size seat array; a null entry is an empty seat, and every loop over players
            // checks for null first.
            players = new Player[Constants.MAX_PLAYER_COUNT];
            // Shuffled in NewGame with a seed shared by all peers.
            deck = new Deck();
            #endregion

            #region Textures and menu options
            //Initialize texture-based classes
            gameText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, 
                text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.GAME[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]], true, Color.MintCream, Color.Black, new Vector2(0, -5)), Layout.GAME_POSITION);
            // Built from currentWild (0) until the dealer cycles the wild option with Left or
            // Right.
            wildText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, 
                text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[currentWild], true, Color.MintCream, Color.Black, new Vector2(0, -5)), Layout.WILD_POSITION);
            // Prompt shown while a pai gow player picks the low hand.
            paigowText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, 
                text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, "Select Low Hand", true, Color.MintCream, Color.Black, new Vector2(0, -5)), Layout.WILD_POSITION);
            // Prompt shown while a player picks cards to discard.
            discardText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, 
                text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, "Select Cards", true, Color.MintCream, Color.Black, new Vector2(0, -5)), Layout.WILD_POSITION);
            // Baseball rule panel; NewGame and the Left/Right handlers swap its texture between
            // the safe and out texts.
            sevenText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GAME), projMatrix, 
                text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5)), Layout.WILD_POSITION);

            //Game rules display and pause menu
            gameRules = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), asset.LoadRuleString((int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]), Layout.GAME_RULES_POSITION, asset);
            // The rules border and the waiting text share the rules position; DrawWaitingGUI draws
            // them alone for a player waiting for the next hand.
            rulesBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);
            waitingText = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), text.CreateTextOutline(FontType.MENU, Constants.RULES_WIDTH, Constants.RULES_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.RULES_FONT_SIZE, Text.WAITING, false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.GAME_RULES_POSITION, asset);
            // Game name shown in the pause menu at the sixth menu slot.
            pauseGameBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_UNSELECTED), Layout.MENU_POSITION[5], asset);
            // The game name is built from the current selection and reloaded whenever the
            // selection or game changes.
            pauseGame = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadGameString((int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]), Layout.MENU_POSITION[5], asset);
            // Cursor over the local hand; moved to CURSOR_POSITION[currentSelection] in card
            // selection.
            selection = new BasicModel(asset.LoadModel(AssetManager.MODEL_SELECTION), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SELECTION), Layout.PLAYER_CARD_POSITION_GUI[0][0]);
            // Dealer, small blind and big blind badges start at slot 0 and are repositioned per
            // hand by seat offset.
            dealerButton = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_DEALER_BUTTON), Layout.PLAYER_BUTTON_POSITION[0]);
            sbButton = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SMALL_BUTTON), Layout.PLAYER_BUTTON_POSITION[0]);
            bbButton = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BIG_BUTTON), Layout.PLAYER_BUTTON_POSITION[0]);

            // Six icons: slot 0 is the main pot with a currency symbol, slots 1 to 5 are subpots;
            // the count matches the bits DrawGUI tests for trophies.
            potButtons = new BasicModel[6];
            // Dollar icon for any currency not listed here.
            switch (currentCurrency) {
                default:
                    potButtons[0] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_POT_DOLLAR_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
                    break;
                case NSCurrency.EURO:
                    potButtons[0] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_POT_EURO_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
                    break;
                case NSCurrency.POUND:
                    potButtons[0] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_POT_POUND_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
                    break;
                case NSCurrency.YEN:
                    potButtons[0] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_POT_YEN_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
                    break;
            }
            // Subpot icons are created at slot 0 and moved to their pot or trophy position each
            // time they are drawn.
            potButtons[1] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SUBPOT_1_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
            potButtons[2] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SUBPOT_2_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
            potButtons[3] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SUBPOT_3_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
            potButtons[4] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SUBPOT_4_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
            potButtons[5] = new BasicModel(asset.LoadModel(AssetManager.MODEL_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_SUBPOT_5_BUTTON), Layout.PLAYER_SUBPOT_POSITION[0][0]);
            #endregion

            #region Model and camera initialization
            // Chip set, table, chair and room models used by DrawRoom and the chip trays.
            chipModels = asset.LoadChipset();
            tableModel = asset.LoadModel(AssetManager.MODEL_TABLE);
            chairModel = asset.LoadModel(AssetManager.MODEL_CHAIR);
            roomModel = asset.LoadModel(AssetManager.MODEL_ROOM);
            shadowModel = new BasicModel(asset.LoadModel(AssetManager.MODEL_ROOM_SHADOW), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_ROOM_SHADOW), Vector3.Zero);
            // Overhead camera used for the table scene outside betting and card selection.
            tableCamera = new Camera(new Vector3(0.0f, 125.0f, 0.0f), Quaternion.CreateFromYawPitchRoll(0, -MathHelper.PiOver2, 0),false);
            // One close-up camera per seat, used while that seat acts.
            playerCamera = new Camera[Constants.MAX_PLAYER_COUNT];
            for (int i = 0; i < playerCamera.Length; i++) {
                // Each seat camera is the offset (0, 20, 20) rotated by the seat's playerViews
                // quaternion, so InitGraphics must run first.
                playerCamera[i] = new Camera(Vector3.Transform(new Vector3(0.0f, 20f, 20f), playerViews[i]), playerViews[i],false);
            }

            //Sets current light to centered
            foreach (ModelMesh mesh in tableModel.Meshes) {
                // The table, chair and room shaders share one lamp position and colour, set once
                // here; DrawRoom sets only the matrices each frame.
                foreach (Effect currentEffect in mesh.Effects) {
                    currentEffect.Parameters["Lamp0Pos"].SetValue(Constants.LIGHT_POSITION);
                    currentEffect.Parameters["Lamp0Color"].SetValue(Constants.LIGHT_COLOR);
                }
            }
            // Chair meshes get the same lamp settings.
            foreach (ModelMesh mesh in chairModel.Meshes) {
                foreach (Effect currentEffect in mesh.Effects) {
                    currentEffect.Parameters["Lamp0Pos"].SetValue(Constants.LIGHT_POSITION);
                    currentEffect.Parameters["Lamp0Color"].SetValue(Constants.LIGHT_COLOR);
                }
            }
            // Room meshes get the same lamp settings.
            foreach (ModelMesh mesh in roomModel.Meshes) {
                foreach (Effect currentEffect in mesh.Effects) {
                    currentEffect.Parameters["Lamp0Pos"].SetValue(Constants.LIGHT_POSITION);
                    currentEffect.Parameters["Lamp0Color"].SetValue(Constants.LIGHT_COLOR);
                }
            }
            #endregion

            #region Animation initialization
            //Initialize avatar animations
            InitAnimation();

            //Player and community card models
            cardModels = new BasicModel[Constants.MAX_PLAYER_COUNT][];
            // Seat 0 card slots; PlayerJoined hands card set k to the player whose display offset
            // is k.
            cardModels[0] = new BasicModel[Constants.MAX_CARD_COUNT];
            for (int i = 0; i < cardModels[0].Length; i++) {
                cardModels[0][i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_CARD_SMALL), projMatrix, null, Layout.PLAYER_CARD_POSITION_GUI[0][i]);
            }
            // The other seats' small card slots, one array per display offset.
            for (int i = 1; i < cardModels.Length; i++) {
                cardModels[i] = new BasicModel[Constants.MAX_CARD_COUNT];
                for (int j = 0; j < cardModels[i].Length; j++) {
                    cardModels[i][j] = new BasicModel(asset.LoadModel(AssetManager.MODEL_CARD_SMALL), projMatrix, null, Layout.PLAYER_CARD_POSITION_GUI[i][j]);
                }
            }

            // Wild overlay uses the small deck's WILD_INDEX face at the first community position.
            wildModel = new BasicModel(asset.LoadModel(AssetManager.MODEL_CARD_SMALL), projMatrix, cardTextures[Constants.WILD_INDEX], Layout.COMMUNITY_CARD_POSITION[0]);
            // One large dealt-card model per seat, rotated like that seat around the table and set
            // to the card back until a card is dealt.
            drawCardModels = new BasicModel[Constants.MAX_PLAYER_COUNT];
            for (int i = 0; i < drawCardModels.Length; i++) {
                // Rotating by -PiOver4 per seat matches the avatar and chip-tray rotations for the
                // same index.
                drawCardModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_CARD_LARGE), projMatrix, Matrix.CreateRotationY(-MathHelper.PiOver4 * i), handCardTextures[Constants.BACK_INDEX], Layout.PLAYER_CARD_POSITION_TABLE);
            }
            // Seven hand slots per seat, enough for the largest hand dealt in these games.
            handCards = new BasicModel[Constants.MAX_PLAYER_COUNT][];
            for (int i = 0; i < handCards.Length; i++) {
                // Each slot starts empty; DealCallback fills the first null slot for down or blind
                // cards.
                handCards[i] = new BasicModel[7];
                for (int j = 0; j < handCards[i].Length; j++) {
                    handCards[i][j] = new BasicModel(asset.LoadModel(AssetManager.MODEL_CARD_LARGE), projMatrix, null, Layout.PLAYER_CARD_POSITION_HAND[j]);
                }
            }
            // Five community slots, matching COMMUNITY_CARD_POSITION.
            communityModels = new BasicModel[5];
            for (int i = 0; i < communityModels.Length; i++) {
                communityModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_CARD_SMALL), projMatrix, null, Layout.COMMUNITY_CARD_POSITION[i]);
            }
            
            //Initialize rank decals
            handRankModels = new BasicModel[Constants.MAX_PLAYER_COUNT];
            // Hand-rank and subhand-rank decals per seat, textured at showdown and cleared in
            // NewGame.
            subhandRankModels = new BasicModel[Constants.MAX_PLAYER_COUNT];
            for (int i = 0; i < handRankModels.Length; i++) {
                // Both decals start at the seat's layout slot; PlayerJoined moves them to the
                // display offset.
                handRankModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_HAND_RANK), projMatrix, null, Layout.PLAYER_RANK_POSITION[i]);
                subhandRankModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_HAND_RANK), projMatrix, null, Layout.PLAYER_RANK_POSITION[i]);
            }
            #endregion

            #region Betting initialization
            //Initialize betting models
            InitBetting();
            #endregion

            #region Network/Local game settings
            //Host or guest game
            if(session.SessionType == NetworkSessionType.Local)
            {
                //Initialize locally
                InitLocalGame(session.SessionProperties[6].Value);

                //Xbox live presence mode
                SetPresence(GamerPresenceMode.VersusComputer);
            }
            else
            {
                //Initialize network info
                InitNetworkGame();

                //Xbox Live presence
                SetPresence(GamerPresenceMode.OnlineVersus);
            }
            #endregion

            //Increments current profile sessions
            profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.SESSIONS);

            //Change song
            audio.StopMusic();
            // Switches from the menu music to the game track; QuitGame switches back.
            audio.PlayMusic("track-game");
        }

        #region Animated Avatar Initialization
        /// <summary>
        /// Allocates the per-seat avatar arrays and gives every seat an idle body animation and a
        /// bone list of identity matrices, so UpdateAvatars and BonesToWorldSpace can run before
        /// any renderer exists.
        /// </summary>
        private void InitAnimation() {
            avatarAnim = new AvatarAnimation[Constants.MAX_PLAYER_COUNT];
            avatarDesc = new AvatarDescription[Constants.MAX_PLAYER_COUNT];
            avatarRenderer = new AvatarRenderer[Constants.MAX_PLAYER_COUNT];
            avatarWorld = new Matrix[Constants.MAX_PLAYER_COUNT];
            avatarPlayer = new Animation.AnimationPlayer[Constants.MAX_PLAYER_COUNT];
            avatarBones = new List<Matrix>[Constants.MAX_PLAYER_COUNT];
            avatarTimer = new Stopwatch[Constants.MAX_PLAYER_COUNT];
            avatarLoop = new bool[Constants.MAX_PLAYER_COUNT];

            // One idle clip is loaded and shared as the starting keyframes for all seats.
            Animation.AnimationData idle = asset.LoadAnimation(AnimationType.IDLE);
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT; i++) {
                // Each seat gets a different preset expression animation, counting up from preset
                // 1.
                avatarAnim[i] = new AvatarAnimation((AvatarAnimationPreset)(1 + i));
                // Seats start on the idle clip; UpdateAnimation replaces the player when animState
                // changes.
                avatarPlayer[i] = new Animation.AnimationPlayer(idle.Name, idle.Length, idle.Keyframes);
                // BonesToWorldSpace writes by index, so the list must already hold BoneCount
                // entries.
                avatarBones[i] = new List<Matrix>(AvatarRenderer.BoneCount);
                for (int j = 0; j < AvatarRenderer.BoneCount; j++) {
                    avatarBones[i].Add(Matrix.Identity);
                }
                // Timers start stopped; UpdateAnimation starts them only for one-shot clips.
                avatarTimer[i] = new Stopwatch();
                // Idle clips loop.
                avatarLoop[i] = true;
            }
        }
        #endregion

        #region Graphical initialization
        /// <summary>
        /// Builds the seat view rotations, both pads, the action labels, the bet panels, the
        /// controller hints and the pause menu. The constructor calls it first because the seat
        /// cameras need playerViews.
        /// </summary>
        private void InitGraphics()
        {
            //Sets the view matrix list for players
            playerViews = new Quaternion[Constants.MAX_PLAYER_COUNT];
            // Seat i's view is turned by -PiOver4 * i about the vertical axis and tilted down by
            // Pi/10, matching the seat rotations used for avatars and trays.
            for (int i = 0; i < playerViews.Length; i++) {
                playerViews[i] = Quaternion.CreateFromYawPitchRoll(-MathHelper.PiOver4 * i, -MathHelper.Pi / 10f, 0);
            }
            // Action pad for choosing call, raise, fold or all-in.
            pad = new Pad(asset, text, projMatrix);
            betPad = new BetPad(asset, text, projMatrix);

            //Initialize player action decals
            actionModels = new BasicModel[Constants.MAX_PLAYER_COUNT];
            // Action labels float above each seat; the callbacks swap their texture.
            for (int i = 0; i < actionModels.Length; i++) {
                // Labels start at the seat's layout slot and are moved to the display offset in
                // PlayerJoined.
                actionModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, null, Layout.PLAYER_ACTION_POSITION[i]);
            }
            // The index is how the callbacks pick a label: 0 clears it, 2 is used for a check, 3
            // for a bet, 4 for a raise, 5 for all-in, 6 for a bring-in call, 7 for a fold, 8 for a
            // call, and 9 plus the count for replaced cards.
            actions = new Texture2D[Text.ACTION.Length];
            // Each label is drawn in its own colour from Text.ACTION.
            actions[0] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[0], true, Color.White, Color.Black, Vector2.Zero);
            actions[1] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[1], true, Color.White, Color.Black, Vector2.Zero);
            actions[2] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[2], true, Color.Magenta, Color.Black, Vector2.Zero);
            actions[3] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[3], true, Color.LimeGreen, Color.Black, Vector2.Zero);
            actions[4] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[4], true, Color.LimeGreen, Color.Black, Vector2.Zero);
            actions[5] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[5], true, Color.Yellow, Color.Black, Vector2.Zero);
            actions[6] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[6], true, Color.Magenta, Color.Black, Vector2.Zero);
            actions[7] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[7], true, Color.Red, Color.Black, Vector2.Zero);
            actions[8] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[8], true, Color.Magenta, Color.Black, Vector2.Zero);
            actions[9] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[9], true, Color.White, Color.Black, Vector2.Zero);
            actions[10] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[10], true, Color.White, Color.Black, Vector2.Zero);
            actions[11] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[11], true, Color.White, Color.Black, Vector2.Zero);
            actions[12] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[12], true, Color.White, Color.Black, Vector2.Zero);
            actions[13] = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[13], true, Color.White, Color.Black, Vector2.Zero);

            //Initialize bet models
            betModel = new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.BET_POSITION);
            // betText and raiseText label the amount panel, shown for plain betting and for raise
            // entry.
            betText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[3], true, Color.White, Color.Black, Vector2.Zero), Layout.BET_TEXT_POSITION);
            raiseText = new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, Text.ACTION[4], true, Color.White, Color.Black, Vector2.Zero), Layout.BET_TEXT_POSITION);

            //Controller buttons
            buttonA = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_A), Layout.BUTTON_A_POSITION);
            buttonASelectText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Select", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_A_TEXT_POSITION);
            buttonAConfirmText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Confirm", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_A_TEXT_POSITION);
            buttonADealText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Deal Hand", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_A_DEAL_TEXT_POSITION);
            buttonB = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_B), Layout.BUTTON_B_POSITION);
            buttonBText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Cancel", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_B_TEXT_POSITION);
            buttonY = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_Y), Layout.BUTTON_Y_POSITION);
            buttonYDiscardText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Discard", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_Y_TEXT_POSITION);
            buttonYStandText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Stand", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_Y_TEXT_POSITION);
            buttonYSetHandText = new BasicModel(asset.LoadModel(AssetManager.MODEL_SUBHAND_RANK), projMatrix, text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, "Confirm", true, Color.White, Color.Black, Vector2.Zero), Layout.BUTTON_Y_TEXT_POSITION);
            // Purchase prompt shown in the pause menu in trial mode.
            buttonYPurchase = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU_BUTTON), asset.LoadTexture(AssetManager.TEXTURE_BUTTON_Y), Layout.PURCHASE_BUTTON_POSITION, asset);
            buttonYPurchaseText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Purchase", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.PURCHASE_TEXT_POSITION, asset);
            buttonUpDown = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_UP_DOWN), Layout.BUTTON_UP_DOWN_POSITION);
            buttonLeftRight = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_LEFT_RIGHT), Layout.BUTTON_LEFT_RIGHT_POSITION);
            // Second copies of the arrow icons drawn on top with a pulsing colour to attract
            // attention.
            buttonUpDownGlow = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_UP_DOWN), Layout.BUTTON_UP_DOWN_POSITION);
            buttonLeftRightGlow = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_BUTTON_LEFT_RIGHT), Layout.BUTTON_LEFT_RIGHT_POSITION);
            // Padlock drawn when the highlighted game is not available in trial mode.
            padlock = new BasicModel(asset.LoadModel(AssetManager.MODEL_CONTROLLER_BUTTON), projMatrix, asset.LoadTexture(AssetManager.TEXTURE_PADLOCK), Layout.PADLOCK_GAME_POSITION);

            //Selected menu option selected overlay menu for pause
            selected = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_SELECTED), Vector3.Zero, asset);
            unselected = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_UNSELECTED), Vector3.Zero, asset);
            // Title of the pause menu.
            pauseTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Quit?", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_TITLE_POSITION, asset);

            //Load pause options
            pauseOptions = new MenuOption[2];
            // Option 0 resumes play.
            pauseOptions[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Keep Playing", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_POSITION[0], asset);
            // Option 1 cashes out: it rotates the menu out and then quits.
            pauseOptions[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Cash Out (Quit)", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_POSITION[1], asset);
        }
        #endregion
        #region Betting and stats initialization
        /// <summary>
        /// Loads all stake amounts from the BetTable rows for currentStakes, builds the chip trays,
        /// and creates the pause-screen stat captions and values.
        /// </summary>
        private void InitBetting()
        {
            //Initialize game settings from the stake table
            anteAmount = BetTable.ANTE[(int)currentStakes];
            sbAmount = BetTable.SMALL_BLIND[(int)currentStakes];
            bbAmount = BetTable.BIG_BLIND[(int)currentStakes];
            bringInAmount = BetTable.BRING_IN[(int)currentStakes];
            buyInAmount = BetTable.BUY_IN[(int)currentStakes];
            betUnit = BetTable.BET_UNIT[(int)currentStakes];
            betAmount = BetTable.BET_AMOUNT[(int)currentStakes];
            // The second tier is twice the first; with BET_AMOUNT 10 it is 20.
            tierAmount = betAmount * 2;
            chipTrays = new ChipTray[Constants.MAX_PLAYER_COUNT];
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT; i++) {
                // Tray i is rotated by -i * PiOver4 like seat i; the last argument switches the
                // tray to its yen mode.
                chipTrays[i] = new ChipTray(asset.LoadChipset(), new Vector3(-6.5f, 0.25f, -24.25f), Matrix.CreateRotationY(-i * MathHelper.PiOver4), projMatrix, betUnit, (currentCurrency == NSCurrency.YEN));
                // Each tray starts showing the buy-in.
                chipTrays[i].SetAmount(BetTable.BUY_IN[(int)currentStakes]);
            }

            #region Statistic menu
            //Creates face display for statistics
            statCaptions = new MenuOption[5];
            // Five captions line up with gameStats entries 1 to 5; gameStats[0] has no caption.
            statCaptions[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Buy-In:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_CAPTION_POSITION[0], asset);
            statCaptions[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Bet:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_CAPTION_POSITION[1], asset);
            statCaptions[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Blinds:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_CAPTION_POSITION[2], asset);
            statCaptions[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Ante:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_CAPTION_POSITION[3], asset);
            statCaptions[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Game(s):", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_CAPTION_POSITION[4], asset);

            //Creates statistic values for game settings
            int stakeIndex = (int)currentStakes,
                currencyIndex = (int)currentCurrency;
            gameStats = new MenuOption[6];
            // gameStats[0] shows the limit structure, [1] the buy-in, [2] the bet tiers, [3] the
            // blinds, [4] the ante and [5] the game list.
            gameStats[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, Text.STRUCTURE[(int)currentLimit], true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[0], asset);
            gameStats[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BUY_IN[stakeIndex], currencyIndex, stakeIndex), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[1], asset);
            // Bet tiers print as low/high, so a BET_AMOUNT of 10 prints as the formatted form of
            // 10/20.
            gameStats[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.BET_AMOUNT[stakeIndex], currencyIndex, stakeIndex) + "/" + BetTable.CashToString(BetTable.BET_AMOUNT[stakeIndex] * 2, currencyIndex, stakeIndex), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[2], asset);
            gameStats[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.SMALL_BLIND[stakeIndex], currencyIndex, stakeIndex) + "/" + BetTable.CashToString(BetTable.BIG_BLIND[stakeIndex], currencyIndex, stakeIndex), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[3], asset);
            gameStats[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, BetTable.CashToString(BetTable.ANTE[stakeIndex], currencyIndex, stakeIndex), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[4], asset);
            gameStats[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, Text.GAME_CHOICE[(int)currentGameChoices], true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_FIND_STAT_POSITION[5], asset);
            #endregion
        }
        #endregion
        #region Network init
        /// <summary>
        /// Seats the local player at seat 0 and one AI in each of seats 1 to aiPlayers; with
        /// aiPlayers 3 the table holds Player 1 to Player 4.
        /// </summary>
        private void InitLocalGame(int aiPlayers)
        {
            // localPlayerID is 0, so PlayerJoined takes its local branch here and sets localIndex
            // to 0.
            PlayerJoined(0, 0, buyInAmount, "Player " + (localPlayerID + 1));
            // The local avatar is set and placed here with no seat rotation, which suits seat 0.
            avatarDesc[0] = currentGamer.Avatar;
            avatarRenderer[0] = new AvatarRenderer(avatarDesc[0], true);
            avatarRenderer[0].World = Matrix.CreateScale(39.37f) *
                Matrix.CreateRotationY(MathHelper.Pi) *
                Matrix.CreateTranslation(new Vector3(0, -11, -37));
            avatarRenderer[0].Projection = projMatrix;
            avatarRenderer[0].LightDirection = avatarLight;
            // The local player is never waiting in local play.
            players[0].isWaiting = false;

            //Add AI players
            for (int i = localPlayerID + 1; i <= aiPlayers; i++) {
                InitNewAIPlayer(i);
            }
        }

        /// <summary>
        /// Creates an AI at the given seat, using the seat number as its ID, with a random avatar
        /// turned to face the table from that seat. PrunePlayers also calls it to refill a seat
        /// that went broke.
        /// </summary>
        private void InitNewAIPlayer(int index) {
            // The pre-increment gives every new AI a higher number, including replacements.
            PlayerJoined((byte)index, (byte)index, buyInAmount, "Player " + (++aiPlayerCount));
            // Random avatar description for the AI.
            avatarDesc[index] = AvatarDescription.CreateRandom();
            avatarRenderer[index] = new AvatarRenderer(avatarDesc[index], true);
            // Scale, turn to face the table, push back to the seat distance, then rotate to seat
            // index.
            avatarRenderer[index].World = Matrix.CreateScale(39.37f) *
                Matrix.CreateRotationY(MathHelper.Pi) *
                Matrix.CreateTranslation(new Vector3(0, -11, -37)) *
                Matrix.CreateRotationY(-index * MathHelper.PiOver4);
            avatarRenderer[index].Projection = projMatrix;
            avatarRenderer[index].LightDirection = avatarLight;
        }

        /// <summary>
        /// Network sessions only: creates the packet buffers and subscribes to join, leave, end and
        /// host-change events.
        /// </summary>
        private void InitNetworkGame()
        {
            //Initialize writer and reader and subscribe to session events
            packetWriter = new PacketWriter();
            packetReader = new PacketReader();
            session.GamerJoined += new EventHandler<GamerJoinedEventArgs>(NSGamerJoined);
            session.GamerLeft += new EventHandler<GamerLeftEventArgs>(NSGamerLeft);
            session.SessionEnded += new EventHandler<NetworkSessionEndedEventArgs>(NSSessionEnded);
            session.HostChanged += new EventHandler<HostChangedEventArgs>(NSHostChanged);
        }

        /// <summary>
        /// Raised for each gamer entering the session, including the local one. The host seats
        /// itself at seat 0; for any other gamer it takes the first empty seat, announces it to
        /// everyone with NEW_PLAYER, and then sends the joiner an INDEX packet with the table
        /// state.
        /// </summary>
        private void NSGamerJoined(object sender, GamerJoinedEventArgs e)
        {
            //If local player (host) joins
            if (e.Gamer.IsLocal)
            {
                // Remember the local gamer and its ID so later packets and PlayerJoined can spot
                // the local player.
                localGamer = (LocalNetworkGamer)e.Gamer;
                localPlayerID = e.Gamer.Id;
            }
            //If guest player joins as host...
            if (session.IsHost && e.Gamer.IsHost)
            {
                // The host seats itself at seat 0 and acts first at game select.
                currentPlayer = 0;
                // The host's Player is built here directly rather than through PlayerJoined, with
                // panels at display slot 0.
                players[0] = new Player(e.Gamer.Id, e.Gamer.Gamertag, new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_GAMERTAG_POSITION[0]), new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_BANKROLL_POSITION[0]), cardModels[0], cardTextures, this);
                UpdateGamertag(players[0]);
                players[0].isWaiting = false;
                players[0].Cash = buyInAmount;
                // Ties the host's bankroll to seat 0's chip tray before the cash is set.
                players[0].trayCallback = new TrayCallback(chipTrays[0].SetAmount);
                UpdateBankroll(players[0]);

                // localIndex is still 0 here, so the host's avatar goes to seat 0.
                SetLocalAvatar();
            }
            //If host joins other players to their index for consistency
            else if (session.IsHost)
            {
                //Find next empty index
                for (int i = 0; i < players.Length; i++)
                {
                    // First empty seat from index 0 upwards; if every seat is full the joiner is
                    // not seated.
                    if (players[i] == null)
                    {
                        //Adds player to local index
                        PlayerJoined((byte)i, e.Gamer.Id, buyInAmount, e.Gamer.Gamertag);

                        //Notifies players of the new player
                        packetWriter.Write((byte)NetInfoType.NEW_PLAYER);
                        // Field order (seat, ID, cash, gamertag) must match the NEW_PLAYER read in
                        // UpdateNetworking.
                        packetWriter.Write((byte)i);
                        packetWriter.Write((byte)e.Gamer.Id);
                        packetWriter.Write(buyInAmount);
                        packetWriter.Write(e.Gamer.Gamertag);
                        // With no recipient given, every gamer in the session receives the
                        // announcement, including the joiner, which learns its own seat from it.
                        localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                        break;
                    }
                }

                //Sends game synch information
                packetWriter.Write((byte)NetInfoType.INDEX);
                // Peers compare this ID with their own to decide whether to apply or skip the
                // rest.
                packetWriter.Write((byte)e.Gamer.Id);
                packetWriter.Write((byte)gameType);
                // Written as Int32 and read with ReadInt32.
                packetWriter.Write(handCount);
                for (int i = 0; i < players.Length; i++) {
                    // The joiner is left out of the list because the NEW_PLAYER packet already
                    // seats it; both packets are sent in order, so the joiner sets localIndex
                    // before placing the others.
                    if (players[i] != null && players[i].ID != e.Gamer.Id) {
                        // A true flag before each seated entry and a false flag for an empty seat,
                        // so the reader walks the same number of seats.
                        packetWriter.Write(true);
                        packetWriter.Write((byte)i);
                        packetWriter.Write(players[i].ID);
                        packetWriter.Write(players[i].Cash);
                        packetWriter.Write(players[i].gamertag);
                        packetWriter.Write(players[i].isWaiting);
                    }
                    else {
                        packetWriter.Write(false);
                    }
                }
                // The dealer is sent by ID because seat indexes differ only in display, not in
                // meaning; the reader maps it back with IndexByID.
                packetWriter.Write(players[dealer].ID);

                // Reliable in-order delivery keeps INDEX behind NEW_PLAYER.
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                // The host then sends its own avatar to the joiner alone.
                SendAvatar(false, (byte)e.Gamer.Id);
            }
        }

        /// <summary>
        /// Sends the local avatar description to everyone (toAll) or to one gamer ID. Nothing is
        /// sent without a local gamer or a valid local description.
        /// </summary>
        public void SendAvatar(bool toAll, byte toID) {
            //Send new player avatar info to all
            if (localGamer != null && avatarDesc[localIndex] != null && avatarDesc[localIndex].IsValid) {
                // Layout: type, toAll flag, target ID, Int32 length, then the raw bytes; the
                // AVATAR handler reads the same order.
                packetWriter.Write((byte)NetInfoType.AVATAR);
                packetWriter.Write(toAll);
                packetWriter.Write(toID);
                packetWriter.Write(avatarDesc[localIndex].Description.Length);
                packetWriter.Write(avatarDesc[localIndex].Description);
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
        }

        /// <summary>
        /// Loads the signed-in gamer's avatar into the local seat and, if valid, builds a renderer
        /// placed and rotated for that seat.
        /// </summary>
        public void SetLocalAvatar() {
            //Set and send local avatar info to players
            avatarDesc[localIndex] = currentGamer.Avatar;
            // An invalid description leaves the seat without a new renderer.
            if (avatarDesc[localIndex].IsValid) {
                avatarRenderer[localIndex] = new AvatarRenderer(avatarDesc[localIndex], true);
                // Same placement as AI avatars: scale, turn, push to the seat, then rotate by seat
                // index.
                avatarRenderer[localIndex].World = Matrix.CreateScale(39.37f) *
                    Matrix.CreateRotationY(MathHelper.Pi) *
                    Matrix.CreateTranslation(new Vector3(0, -11, -37)) *
                    Matrix.CreateRotationY(-localIndex * MathHelper.PiOver4);
                avatarRenderer[localIndex].Projection = projMatrix;
                avatarRenderer[localIndex].LightDirection = avatarLight;
            }
        }

        /// <summary>
        /// Removes the leaving gamer's seat. When the gamer has no seat, PlayerByID returns null
        /// and PlayerLeft matches nothing.
        /// </summary>
        private void NSGamerLeft(object sender, GamerLeftEventArgs e)
        {
            // PlayerLeft folds the player out first if a hand is still being played.
            PlayerLeft(PlayerByID((byte)e.Gamer.Id));

            //Restart the game when the dealer leaves during game selection
            if (session.IsHost && players[dealer] == null && currentState == Substate.GAME_SELECT)
            {
                HandOver();
            }
        }

        /// <summary>
        /// After host migration the new host makes the same dealer check, so a game select with no
        /// dealer does not stall.
        /// </summary>
        private void NSHostChanged(object sender, HostChangedEventArgs e)
        {
            // Same condition as in NSGamerLeft.
            if (session.IsHost && players[dealer] == null && currentState == Substate.GAME_SELECT)
            {
                //Restart the game
                HandOver();
            }
        }

        /// <summary>
        /// Ending the session ends the table; QuitGame saves the profile and leaves this state.
        /// </summary>
        private void NSSessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            QuitGame();
        }
        #endregion

        #region Players in-game status
        /// <summary>
        /// Creates the Player (or AIPlayer in local play) at seat newIndex and places its panels by
        /// display offset from the local seat. When the joiner is the local player, it also moves
        /// localIndex and re-places every other seated player, so arrival order does not matter.
        /// </summary>
        private void PlayerJoined(byte newIndex, byte newID, long newCash, string newGamertag)
        {
            //Display offset for location
            int dispOffset = 0;
            if (newID == localPlayerID)
            {
                // The local seat can be any index in network play; all display offsets are
                // measured from it.
                localIndex = newIndex;
                // The local player's panels and card models always use slot 0.
                players[newIndex] = new Player(newID, newGamertag, new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_GAMERTAG_POSITION[0]), new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_BANKROLL_POSITION[0]), cardModels[0], cardTextures, this);
                // Rebuild the local avatar for the new seat index.
                SetLocalAvatar();
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null && i != localIndex)
                    {
                        /* Retrieves the starting placement. Mods MAX_PLAYER_COUNT
                         * when using index difference for consistent calculation
                         * when local player is moved from index 0
                         */
                        int index = (i - localIndex);
                        // Wrap a negative difference around the table: with localIndex 3, seat 1
                        // gives -2, which becomes MAX_PLAYER_COUNT - 2.
                        if (index < 0)
                        {
                            index += Constants.MAX_PLAYER_COUNT;
                        }

                        players[i].gamertagModel.position = Layout.PLAYER_GAMERTAG_POSITION[index];
                        players[i].bankrollModel.position = Layout.PLAYER_BANKROLL_POSITION[index];
                        // Hand the player the card models of its display slot.
                        players[i].cardModels = cardModels[index];
                    }
                }
            }
            else
            {
                // Counts every other player faced, human or AI, in the profile stats.
                profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.PLAYERS);
                newFacedPlayers++;
                // Same wraparound as above: the seat's offset from the local seat.
                dispOffset = newIndex - localIndex;
                if (dispOffset < 0)
                {
                    dispOffset += Constants.MAX_PLAYER_COUNT;
                }
                // Local sessions fill other seats with AIPlayer; network sessions use plain Player
                // for remote humans.
                if (session.SessionType == NetworkSessionType.Local)
                {
                    players[newIndex] = new AIPlayer(newID, newGamertag, new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_GAMERTAG_POSITION[dispOffset]), new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_BANKROLL_POSITION[dispOffset]), cardModels[dispOffset], cardTextures, this);
                }
                else
                {
                    players[newIndex] = new Player(newID, newGamertag, new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_GAMERTAG_POSITION[dispOffset]), new BasicModel(asset.LoadModel(AssetManager.MODEL_GUI_ITEM), projMatrix, null, Layout.PLAYER_BANKROLL_POSITION[dispOffset]), cardModels[dispOffset], cardTextures, this);
                }
            }
            //Update gamertag
            UpdateGamertag(players[newIndex]);

            //Displays local player at beginning of line
            handRankModels[newIndex].position = Layout.PLAYER_RANK_POSITION[dispOffset];
            // Decals, borders and labels are indexed by seat but placed by display offset, so the
            // arrays and the screen slots differ once localIndex is not 0.
            subhandRankModels[newIndex].position = Layout.PLAYER_RANK_POSITION[dispOffset];
            borderModels[newIndex].position = Layout.PLAYER_BORDER_POSITION[dispOffset];
            actionModels[newIndex].position = Layout.PLAYER_ACTION_POSITION[dispOffset];
            // Bind the tray of this seat before the cash is assigned.
            players[newIndex].trayCallback = new TrayCallback(chipTrays[newIndex].SetAmount);
            players[newIndex].Cash = newCash;
            // Refresh the bankroll text after the cash is set.
            UpdateBankroll(players[newIndex]);
        }

        /// <summary>
        /// Compares by reference, so a null argument matches no seat. A player still in a live hand
        /// is folded out first, then the seat is emptied and its action label cleared.
        /// </summary>
        private void PlayerLeft(Player leavingPlayer)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i] == leavingPlayer)
                {
                    // No fold at showdown or after gameOver, where the pot is already settled.
                    if (players[i].inHand && currentState != Substate.SHOWDOWN && !gameOver)
                    {
                        PlayerOut(players[i]);
                    }
                    players[i] = null;
                    // Clear the seat's action label to the blank entry.
                    actionModels[i].texture = actions[0];

                    break;
                }
            }
        }

        /// <summary>
        /// Runs at the start of each HandOver. It removes every other player whose stack cannot
        /// cover the big blind; in local play each removed seat gets a fresh AI with the buy-in.
        /// The local player is never pruned here; HandOver checks it against the ante.
        /// </summary>
        private void PrunePlayers()
        {
            for (int i = 0; i < players.Length; i++)
            {
                //Remove other players with insufficient bank
                if (players[i] != null && players[i].Cash < bbAmount && i != localIndex)
                {
                    // PlayerLeft empties the seat before InitNewAIPlayer fills the same index.
                    PlayerLeft(players[i]);
                    if (session.SessionType == NetworkSessionType.Local)
                    {
                        InitNewAIPlayer(i);
                    }
                }
            }
        }
        #endregion

        #region Game Initialization
        /// <summary>
        /// Starts a hand of the given type on every peer: it resets hand flags, sets the wild or
        /// seven-out panels, builds a new Pot carrying the last pot's leftover, clears selection,
        /// community and rank state, shuffles with the shared seed, and creates the game object and
        /// each seated player's hand and subhand objects.
        /// </summary>
        private void NewGame(GameType type, Wild newWild, int newSeed)
        {
            //Increments hand count and statistics
            handCount++;
            // Counts a played hand in the profile for the current session kind, currency and
            // stakes.
            profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.HANDS);

            //Resets raise and blind buttons
            isRaising = false;
            hideHand = false;
            hasBlinds = false;
            gameType = type;

            //Begins game (7-Out initialized here for baseball)
            if (gameType == GameType.BASEBALL)
            {
                // For baseball the wild value carries sevenOut: NO_WILDS means false, any other
                // value means true.
                if (newWild == Wild.NO_WILDS)
                {
                    sevenOut = false;
                    sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                }
                else
                {
                    sevenOut = true;
                    sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_OUT, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                }
                // Baseball has no wild option of its own, so the wild panel is reset.
                wildType = Wild.NO_WILDS;
                wildText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[(int)wildType], true, Color.MintCream, Color.Black, new Vector2(0, -5));
            }
            else {
                // Any other game uses the chosen wild and sets seven-out off.
                wildType = newWild;
                wildText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[(int)wildType], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                sevenOut = false;
                sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5));
            }

            // Chips left over from the last pot carry into the new one.
            long leftOverPot = 0L;
            if (pot != null)
            {
                leftOverPot = pot.leftOver;
            }
            // The pot is built from the current seat array, so players must be seated before the
            // hand starts.
            pot = new Pot(players, betUnit, leftOverPot);
            UpdatePots();

            gameText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.GAME[(int)type], true, Color.MintCream, Color.Black, new Vector2(0, -5));
            gameRules.Texture = asset.LoadRuleString((int)type);
            pauseGame.Texture = asset.LoadGameString((int)type);
            gameOver = false;

            // The cursor starts on the first card.
            selection.position = Layout.CURSOR_POSITION[0];
            // Raise entry starts at one bet unit.
            betMultiplier = 1;

            discardCount = 0;
            minDiscard = 0;
            maxDiscard = 0;
            currentSelection = 0;
            // Counts deal rounds and sets the cursor wrap limit in card selection.
            handSize = 0;
            for (int i = 0; i < isDiscard.Length; i++)
            {
                isDiscard[i] = false;
            }

            // Empty-bodied loops: one clears every community slot, the other resets every pot
            // border to the plain texture.
            for (int i = 0; i < communityModels.Length; communityModels[i++].texture = null);
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT - 1; potModels[i++].texture = potBorders[0]);

            //Resets player ready status and display
            for (int i = 0; i < players.Length; i++)
            {
                // Ready flags are cleared for all seats, including empty ones.
                ready[i] = false;
                if (players[i] != null)
                {
                    players[i].wonHand = false;
                    players[i].wonSubhand = false;
                    // Anyone seated when the hand starts takes part, even if they joined as
                    // waiting.
                    players[i].isWaiting = false;

                    players[i].animState = AnimationType.IDLE;
                    // Rebuild the idle animation for each seated player.
                    UpdateAnimation(i);
                }
                // Rank decals from the last showdown are cleared.
                handRankModels[i].texture = null;
                subhandRankModels[i].texture = null;
            }

            //Set shuffle seed
            if (type != GameType.PAI_GOW_POKER)
            {
                // Every peer calls NewGame with the seed from the SELECT packet, so all decks come
                // out in the same order; pai gow passes a different second argument.
                deck.Shuffle(newSeed, 0);
            }
            else
            {
                deck.Shuffle(newSeed, 1);
            }

            // A game with a wild option and a chosen wild moves the wild panel to the in-game
            // position and switches the first pot border.
            if ((Constants.WILD_OPTION[(int)type]) && wildType != Wild.NO_WILDS)
            {
                wildText.position = Layout.GAME_WILD_POSITION;
                potModels[0].texture = potBorders[5];
            }
            else if (type == GameType.BASEBALL) {
                // Baseball shows its seven-out panel in the same place.
                sevenText.position = Layout.GAME_WILD_POSITION;
                potModels[0].texture = potBorders[5];
            }

            //Sets and initializes current game based on type
            switch (type)
            {
                // Each case creates the game object and gives every seated player a fresh hand of
                // the right kind. Hi-lo and pai gow games also create a subhand; the others set it
                // to null. Games that pass wild cards take them from Constants.WILD_CARDS for the
                // chosen wild.
                case GameType.FIVE_CARD_STUD:
                    currentGame = new FiveCardStud(this, Constants.WILD_CARDS[(int)wildType]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.FIVE_CARD_DRAW:
                    currentGame = new FiveCardDraw(this, Constants.WILD_CARDS[(int)wildType]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.FIVE_CARD_STUD_BLIND:
                    currentGame = new FiveCardStudBlind(this, Constants.WILD_CARDS[(int)wildType]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.FIVE_HI_LO:
                    // Five-card hi-lo pairs a high hand with an ace-to-five low subhand.
                    currentGame = new FiveCardHiLo(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = new AceFiveLoHand(players[i].ID);
                        }
                    }
                    break;
                case GameType.CHICAGO:
                    currentGame = new Chicago(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            // Chicago ranks a seven-card high hand with no subhand; DrawGUI and
                            // Showdown still mark subhand winners for it.
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.RAZZ:
                    currentGame = new Razz(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            // Razz ranks with a seven-card low hand.
                            players[i].hand = new SevenCardLoHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.FOLLOW_THE_QUEEN:
                    currentGame = new FollowTheQueen(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.BASEBALL:
                    // Baseball receives the seven-out choice directly.
                    currentGame = new Baseball(this, sevenOut, true, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.CRAZY_PINEAPPLE:
                    currentGame = new CrazyPineapple(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.PINEAPPLE:
                    currentGame = new Pineapple(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.CINCINNATI:
                    currentGame = new Cincinnati(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.MISSISSIPPI:
                    currentGame = new Mississippi(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.WILDCAT:
                    currentGame = new Wildcat(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.TEXAS_HOLDEM:
                    currentGame = new TexasHoldem(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.OMAHA:
                    currentGame = new OmahaHoldem(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            // Omaha uses its own hand type for choosing among hole and board
                            // cards.
                            players[i].hand = new OmahaHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.OMAHA_HI_LO:
                    currentGame = new OmahaHiLo(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new OmahaHand(players[i].ID);
                            // Omaha hi-lo adds an Omaha low subhand.
                            players[i].subHand = new OmahaLoHand(players[i].ID);
                        }
                    }
                    break;
                case GameType.SPIT:
                    // Spit's game object takes no wild list.
                    currentGame = new Spit(this);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.THREE_CARD_STUD:
                    currentGame = new ThreeCard(this);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new ThreeCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.SEVEN_CARD_STUD:
                    currentGame = new SevenCardStud(this, Constants.WILD_CARDS[(int)wildType]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.SEVEN_HI_LO:
                    currentGame = new SevenCardHiLo(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++) {
                        if(players[i] != null) {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            // Seven-card hi-lo adds a seven-card low subhand.
                            players[i].subHand = new SevenCardLoHand(players[i].ID);
                        }
                    }
                    break;
                case GameType.PAI_GOW_POKER:
                    currentGame = new PaiGow(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            // Pai gow splits into a five-card high hand and a two-card subhand
                            // chosen in card selection.
                            players[i].hand = new PaiGowFiveCardHand(players[i].ID);
                            players[i].subHand = new PaiGowTwoCardHand(players[i].ID);
                        }
                    }
                    break;
                case GameType.MINI_PAI_GOW_POKER:
                    currentGame = new MiniPaiGow(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            // Mini pai gow splits into a three-card hand and a two-card subhand.
                            players[i].hand = new ThreeCardHand(players[i].ID);
                            players[i].subHand = new TwoCardHand(players[i].ID);
                        }
                    }
                    break;
                case GameType.TEXAS_BLUFF:
                    currentGame = new TexasBluff(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.BLIND_MAN_THREE:
                    currentGame = new BlindManThree(this);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new ThreeCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.BLIND_MAN_FIVE:
                    currentGame = new BlindManFive(this,Constants.WILD_CARDS[(int)wildType]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.BLIND_MAN_SEVEN:
                    currentGame = new BlindManSeven(this, Constants.WILD_CARDS[(int)wildType]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new SevenCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.LOWBALL_THREE:
                    currentGame = new LowballThree(this);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new ThreeCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.LOWBALL_FIVE:
                    currentGame = new LowballFive(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.LOWBALL_SEVEN:
                    currentGame = new LowballSeven(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            // Seven-card lowball uses its own lowball hand type.
                            players[i].hand = new SevenCardLowballHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.SINGLE_DRAW_LOWBALL:
                    currentGame = new SingleDrawLowball(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.TRIPLE_DRAW_LOWBALL:
                    currentGame = new TripleDrawLowball(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            players[i].hand = new FiveCardHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;
                case GameType.BADUGI:
                    currentGame = new Badugi(this, new Card[0]);
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            players[i].NewHand();
                            // Badugi uses its own hand type; Showdown shows its rank with a
                            // separate decal set.
                            players[i].hand = new BadugiHand(players[i].ID);
                            players[i].subHand = null;
                        }
                    }
                    break;


            }
        }
        #endregion

        #region Overriden draw method
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        public override void Draw()
        {
            //Updates and checks FPS count
            fpsCount++;
            // Once a full second has passed, start counting frames again.
            if (fpsTimer.ElapsedMilliseconds >= 1000) {
                fpsCount = 0;
                fpsTimer.Reset();
                fpsTimer.Start();
            }

            #region Create a view matrix and set graphic parameters
            // GUI view from the fixed camera; the room and avatars use tableView, which Update
            // sets.
            viewMatrix = Matrix.CreateLookAt(camera.getPosition(),
                camera.getPosition() + camera.getHeading(), camera.getUp());
            #endregion

            #region Textured Geometry
            // Non-premultiplied blending for the alpha-faded text and card textures.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            DrawRoom();
            
            // With depth testing off, GUI items stack in draw order.
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.None;
            // Counter-clockwise culling for the GUI and avatar pass.
            graphics.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

            // DrawAvatars switches depth modes itself for the hand cards and leaves depth off
            // afterwards.
            DrawAvatars();

            if (!paused)
            {
                // A local session always has seat data; in network play the GUI waits until the
                // local gamer is known and seated.
                if (session.SessionType == NetworkSessionType.Local || (localGamer != null && players[localIndex] != null))
                {
                    // A player who joined mid-hand sees only the waiting panel until HandOver
                    // clears isWaiting.
                    if (!players[localIndex].isWaiting)
                    {
                        DrawGUI();
                    }
                    else {
                        DrawWaitingGUI();
                    }
                }
            }
            else {
                DrawPauseGUI();
            }
            // Restore opaque blending and depth reads for the next frame's 3D work.
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
            #endregion
        }

        /// <summary>
        /// Panel for a player waiting for the next hand: the rules border with waiting text.
        /// </summary>
        public void DrawWaitingGUI() {

            //Border and waiting model
            rulesBorder.Draw(pauseView, projMatrix, false, false);
            waitingText.Draw(pauseView, projMatrix, false, false);
        }

        /// <summary>
        /// Draws the pause screen: title, menu (rotating during transitions), table settings, and
        /// either the rules of the current game or the waiting panel.
        /// </summary>
        public void DrawPauseGUI()
        {
            //Pause model
            pauseTitle.Draw(pauseView, projMatrix, false, false);
            
            //Draws rotated or static menu (rotated static for transition reversal)
            if (pauseTimer.IsRunning)
            {
                // While pauseTimer runs the menu is rotating in or out; once stopped it stays
                // still with a glowing selection.
                DrawRotatingMenu();
            }
            else
            {
                DrawMenu();
            }

            //Draws player statistics
            for (int i = 0; i < statCaptions.Length; i++) {
                if (statCaptions[i] != null) {
                    statCaptions[i].Draw(pauseView, projMatrix, false, false);
                }
            }
            for (int i = 0; i < gameStats.Length; i++) {
                if (gameStats[i] != null) {
                    gameStats[i].Draw(pauseView, projMatrix, false, false);
                }
            }

            //Draws game rules
            if (!players[localIndex].isWaiting) {
                // Rules, game name and the trial purchase prompt are shown only to seated,
                // non-waiting players.
                rulesBorder.Draw(pauseView, projMatrix, false, false);
                gameRules.Draw(pauseView, projMatrix, false, false);
                pauseGameBorder.Draw(pauseView, projMatrix, false, false);
                pauseGame.Draw(pauseView, projMatrix, false, false);
                // The purchase prompt is offered only in trial mode; Button_Y_Pressed opens the
                // marketplace.
                if (Guide.IsTrialMode) {
                    buttonYPurchase.Draw(pauseView, projMatrix, false, 1f);
                    buttonYPurchaseText.Draw(pauseView, projMatrix, false, 1f);
                }
            }
            else {
                DrawWaitingGUI();
            }
        }

        /// <summary>
        /// Draws both pause options over their backgrounds; the highlighted option's background
        /// alpha pulses with the glow cycle, e.g. glowAmount 0.3 draws 0.3 while glowIn is true and
        /// 0.7 while it is false.
        /// </summary>
        protected virtual void DrawMenu()
        {
            for (int i = 0; i < pauseOptions.Length; i++)
            {
                if (pauseOptions[i] != null)
                {
                    //Draws selected menu option on top of default menu (transparent overlay)
                    if (i == pauseMenu)
                    {
                        if (glowIn)
                        {
                            selected.Draw(pauseView, projMatrix, pauseOptions[i].position, false, glowAmount);
                        }
                        else
                        {
                            selected.Draw(pauseView, projMatrix, pauseOptions[i].position, false, 1 - glowAmount);
                        }
                        pauseOptions[i].Draw(pauseView, projMatrix, false, false);
                    }
                    else
                    {
                        // Unselected options use a fully opaque background.
                        unselected.Draw(pauseView, projMatrix, pauseOptions[i].position, 1f);
                        pauseOptions[i].Draw(pauseView, projMatrix, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the pause options rotated about the X axis. Rotating in, the angle goes from 90
        /// degrees down to 0 as pauseTimer approaches MENU_TRANSITION_TIMER; rotating out, it goes
        /// from 0 to -120 degrees over the same time.
        /// </summary>
        protected virtual void DrawRotatingMenu()
        {
            Matrix rotation;
            if (!rotateOut)
            {
                // The fraction of the transition time decides how far the menu has turned.
                rotation = Matrix.CreateRotationX(MathHelper.PiOver2 - MathHelper.ToRadians(pauseTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 90));
            }
            else
            {
                // Rotating out turns past vertical to -120 degrees at the end.
                rotation = Matrix.CreateRotationX(-MathHelper.ToRadians(pauseTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 120));
            }

            //Draws menu using rotation matrix
            for (int i = 0; i < pauseOptions.Length; i++)
            {
                if (pauseOptions[i] != null)
                {
                    if (i == pauseMenu)
                    {
                        // The highlight is fully opaque during the rotation.
                        selected.Draw(rotation, pauseView, projMatrix, pauseOptions[i].position, 1f);
                        pauseOptions[i].Draw(rotation, pauseView, projMatrix, false, true);
                    }
                    else
                    {
                        unselected.Draw(rotation, pauseView, projMatrix, pauseOptions[i].position, 1f);
                        pauseOptions[i].Draw(rotation, pauseView, projMatrix, false, false);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the table GUI: seat borders, pot panels, hands or seat info depending on the
        /// substate, game-select hints, the discard overlay, action labels, game, wild and blind
        /// badges, showdown trophies, and the betting pad for the local player's turn.
        /// </summary>
        public void DrawGUI()
        {
            //Draws player border, action, and info
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT; i++) {
                if (players[i] != null) {
                    // This local handSize shadows the field; it is the seat's visible card count
                    // and picks the border texture.
                    int handSize = players[i].VisibleHandSize(gameType == GameType.PAI_GOW_POKER || gameType == GameType.MINI_PAI_GOW_POKER);
                    if (currentState != Substate.GAME_SELECT) {
                        // Outside game select the border texture index is the visible hand size,
                        // so borders must hold an entry for each possible size.
                        borderModels[i].texture = borders[handSize];
                    }
                    else {
                        borderModels[i].texture = borders[0];
                    }
                    // The acting seat's border is tinted with Vector3.UnitY (green) except at
                    // showdown.
                    if (currentPlayer == i && currentState != Substate.SHOWDOWN) {
                        borderModels[i].Draw(viewMatrix, Vector3.UnitY);
                    }
                    else {
                        borderModels[i].Draw(viewMatrix, Constants.INACTIVE_COLOR);
                    }
                }
            }

            //Determines amount of pot splits when showdown reached
            for (int i = 0; i < pot.subpots.Count && i < potModels.Length; i++) {
                // One panel per existing subpot, capped at the panel count; the same pot icons are
                // moved again at showdown for trophies, so their position is set on every draw.
                potModels[i].Draw(viewMatrix, Constants.INACTIVE_COLOR);
                potAmount[i].Draw(viewMatrix, Vector3.One);
                potButtons[i].position = Layout.POT_BUTTON_POSITION[i];
                potButtons[i].Draw(viewMatrix, Vector3.One);
            }

            //Determining show-down or game-display stage
            if (currentState != Substate.GAME_SELECT) {

                //Draws player hands
                for (int i = 0; i < players.Length; i++) {
                    if (players[i] != null) {
                        Vector3 tempColor;

                        //Determine win color
                        if (currentState == Substate.SHOWDOWN && (players[i].wonHand || ((gameType == GameType.CHICAGO || gameType == GameType.FIVE_HI_LO || gameType == GameType.SEVEN_HI_LO || gameType == GameType.OMAHA_HI_LO) && players[i].wonSubhand))) {
                            tempColor = Constants.WIN_COLOR;
                        }
                        else {
                            tempColor = Vector3.One;
                        }

                        //Draws hand GUI depending on local
                        if (players[i].ID == localPlayerID) {
                            if (currentState == Substate.CARD_SELECTION && !hasDiscarded) {
                                players[i].DrawPlayerHand(viewMatrix, tempColor, currentState == Substate.SHOWDOWN, isDiscard, glowInCard, glowWaitCard, glowAmountCard);
                            }
                            else {
                                players[i].DrawPlayerHand(viewMatrix, tempColor, currentState == Substate.SHOWDOWN, null, glowInCard, glowWaitCard, glowAmountCard);
                            }
                        }
                        else {
                            // Other hands are revealed at showdown unless hideHand keeps a
                            // fold-win hidden.
                            players[i].DrawHand(viewMatrix, tempColor, currentState == Substate.SHOWDOWN && !hideHand, glowInCard, glowWaitCard, glowAmountCard);
                        }

                        //Draw player showdown rank
                        if (currentState == Substate.SHOWDOWN) {
                            handRankModels[i].Draw(viewMatrix, Vector3.One);
                        }
                    }
                }

                //Show-down GUI display for game type;
                if (gameType == GameType.PAI_GOW_POKER || gameType == GameType.MINI_PAI_GOW_POKER)
                {
                    //Draws paior low hand from Pai Gow Poker
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null)
                        {
                            Vector3 tempColor;

                            //Determines subhand winning color
                            if (players[i].wonSubhand) {
                                tempColor = Constants.WIN_COLOR;
                            }
                            else {
                                tempColor = Vector3.One;
                            }

                            //Determines GUI depending on local player
                            if (players[i].ID == localPlayerID) {
                                // The local pai gow subhand uses its own drawing method.
                                players[i].DrawPlayerPaiGowSubhand(viewMatrix, tempColor, glowInCard, glowWaitCard, glowAmountCard);
                            }
                            else {
                                players[i].DrawPaiGowSubhand(viewMatrix, tempColor, currentState == Substate.SHOWDOWN && !hideHand, glowInCard, glowWaitCard, glowAmountCard);
                            }
                            subhandRankModels[i].Draw(viewMatrix, Vector3.One);
                        }
                    }
                }
                else if (currentState == Substate.SHOWDOWN && gameType == GameType.CHICAGO) {
                    //Draws low subhand for chicago
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] != null && players[i].wonSubhand) {
                            subhandRankModels[i].Draw(viewMatrix, Vector3.One);
                        }
                    }
                }
                else if (currentState == Substate.SHOWDOWN) {
                    // Hi-lo games show the low decal for every seated player at showdown.
                    if (gameType == GameType.FIVE_HI_LO || gameType == GameType.SEVEN_HI_LO || gameType == GameType.OMAHA_HI_LO) {
                        //Draws low hand data for hi-lo games
                        for (int i = 0; i < players.Length; i++) {
                            if (players[i] != null) {
                                subhandRankModels[i].Draw(viewMatrix, Vector3.One);
                            }
                        }
                    }
                }

                //Draws community cards above table
                for (int i = 0; i < communityModels.Length; i++)
                {
                    // All five community slots are drawn.
                    communityModels[i].Draw(viewMatrix, Vector3.One);
                }

                //Draws community and player wild card for Spit
                if (gameType == GameType.SPIT && communityModels[0].texture != null)
                {
                    //Draws with wild card glow
                    if (glowInCard)
                    {
                        if (glowWaitCard)
                        {
                            wildModel.Draw(viewMatrix, Constants.WILD_COLOR);
                        }
                        else
                        {
                            wildModel.Draw(viewMatrix, Constants.WILD_COLOR, glowAmountCard);
                        }
                    }
                    else
                    {
                        wildModel.Draw(viewMatrix, Constants.WILD_COLOR, 1 - glowAmountCard);
                    }
                }
            }
            else
            {
                //Draws player info in game-select
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null)
                    {
                        // At game select each seat shows its gamertag and bankroll.
                        players[i].DrawInformation(viewMatrix, Vector3.One);
                    }
                }

                //Draws game selection card transition
                if (currentPlayer == localIndex)
                {
                    // The deal hint follows the same rule as Button_A_Pressed: hidden in rotation
                    // mode after the first hand.
                    if (!(Constants.GAME_ROTATION[(int)currentGameChoices] && handCount > 0))
                    {
                        buttonA.Draw(viewMatrix, Vector3.One);
                        buttonADealText.Draw(viewMatrix, Vector3.One);
                    }
                    // Up/Down hints only when the dealer may change the game and the list holds
                    // more than one.
                    if (!Constants.GAME_ROTATION[(int)currentGameChoices] && Constants.GAME_CHOICES[(int)currentGameChoices].Length > 1)
                    {
                        buttonUpDown.Draw(viewMatrix, Vector3.One);
                        if (glowIn)
                        {
                            buttonUpDownGlow.Draw(viewMatrix, Constants.GAME_GLOW_COLOR, glowAmount);
                        }
                        else
                        {
                            buttonUpDownGlow.Draw(viewMatrix, Constants.GAME_GLOW_COLOR, 1 - glowAmount);
                        }
                    }
                    // At selection index 5 the baseball seven-out panel and the left/right hint
                    // are drawn instead of the wild panel.
                    if (currentSelection == 5)
                    {
                        wildBorder.Draw(viewMatrix, Vector3.One);
                        sevenText.Draw(viewMatrix, Vector3.One);
                        buttonLeftRight.Draw(viewMatrix, Vector3.One);
                        if (glowIn)
                        {
                            buttonLeftRightGlow.Draw(viewMatrix, Constants.GAME_GLOW_COLOR, glowAmount);
                        }
                        else
                        {
                            buttonLeftRightGlow.Draw(viewMatrix, Constants.GAME_GLOW_COLOR, 1 - glowAmount);
                        }
                    }
                    else if (Constants.WILD_OPTION[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]])
                    {
                        wildBorder.Draw(viewMatrix, Vector3.One);
                        wildText.Draw(viewMatrix, Vector3.One);
                        buttonLeftRight.Draw(viewMatrix, Vector3.One);
                        if (glowIn)
                        {
                            buttonLeftRightGlow.Draw(viewMatrix, Constants.GAME_GLOW_COLOR, glowAmount);
                        }
                        else
                        {
                            buttonLeftRightGlow.Draw(viewMatrix, Constants.GAME_GLOW_COLOR, 1 - glowAmount);
                        }
                    }
                }
            }
            // The discard overlay shows only on the local player's own turn and only until the
            // choice is sent.
            if (currentState == Substate.CARD_SELECTION && !gameOver && !hasDiscarded && currentPlayer == localIndex)
            {
                //Draws card overlay when player turn to discard
                wildBorder.Draw(viewMatrix, Vector3.One);
                selection.Draw(viewMatrix, Vector3.One);
                buttonA.Draw(viewMatrix, Vector3.One);
                buttonASelectText.Draw(viewMatrix, Vector3.One);

                //Draws discard options
                if (gameType == GameType.PAI_GOW_POKER || gameType == GameType.MINI_PAI_GOW_POKER)
                {
                    // In pai gow the confirm hint appears once the minimum number of cards is
                    // marked.
                    if (discardCount >= minDiscard)
                    {
                        buttonY.Draw(viewMatrix, Vector3.One);
                        buttonYSetHandText.Draw(viewMatrix, Vector3.One);
                    }
                    paigowText.Draw(viewMatrix, Vector3.One);
                }
                else {
                    // Other games show "Discard" when at least one card is marked and "Stand" when
                    // none is marked and the minimum is zero.
                    if (discardCount > 0 && discardCount >= minDiscard) {
                        buttonY.Draw(viewMatrix, Vector3.One);
                        buttonYDiscardText.Draw(viewMatrix, Vector3.One);
                    }
                    else if (discardCount >= minDiscard) {
                        buttonY.Draw(viewMatrix, Vector3.One);
                        buttonYStandText.Draw(viewMatrix, Vector3.One);
                    }
                    discardText.Draw(viewMatrix, Vector3.One);
                }
            }

            //Draws action text above player
            for (int i = 0; i < players.Length; i++)
            {
                // Action labels are hidden at showdown, where rank decals take their place.
                if (players[i] != null && currentState != Substate.SHOWDOWN)
                {
                    actionModels[i].Draw(viewMatrix, Vector3.One);
                }
            }

            //Draws header boxes for game selection
            gameBorder.Draw(viewMatrix, Vector3.One);
            gameText.Draw(viewMatrix, Vector3.One);
            
            //Draws Dealer icon and wildcard type
            dealerButton.Draw(viewMatrix, Vector3.One);

            if (currentState != Substate.GAME_SELECT) {
                // During a hand the wild panel shows for wild games with a wild chosen, or the
                // seven-out panel for baseball.
                if (Constants.WILD_OPTION[(int)gameType] && this.wildType != Wild.NO_WILDS) {
                    wildText.Draw(viewMatrix, Vector3.One);
                }
                else if (gameType == GameType.BASEBALL) {
                    sevenText.Draw(viewMatrix, Vector3.One);
                }
            }

            // Padlock over a game the trial does not allow.
            if (Guide.IsTrialMode && !Constants.TRIAL_GAMES[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]]) {
                padlock.Draw(viewMatrix, Vector3.One);
            }

            // Blind badges appear only for hands that posted blinds.
            if (hasBlinds && currentState != Substate.GAME_SELECT) {
                sbButton.Draw(viewMatrix, Vector3.One);
                bbButton.Draw(viewMatrix, Vector3.One);
            }

            //Draw trophies for pot win
            if(currentState == Substate.SHOWDOWN)
            {
                // winningHands and winningSubhands are bit masks where bit k marks subpot k; a
                // mask of 5 (binary 101) draws the main pot icon and subpot icon 2 beside the
                // seat.
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null && (players[i].winningHands > 0 || players[i].winningSubhands > 0))
                    {
                        // Display offset of the winner from the local seat; with localIndex 2,
                        // seat 0 gives MAX_PLAYER_COUNT - 2.
                        int dispOffset = localIndex;
                        if (i < localIndex) {
                            dispOffset = Constants.MAX_PLAYER_COUNT - localIndex + i;
                        }
                        else {
                            dispOffset = i - localIndex;
                        }
                        
                        if ((players[i].winningHands & 1) == 1 || (players[i].winningSubhands & 1) == 1) {
                            potButtons[0].position = Layout.PLAYER_SUBPOT_POSITION[dispOffset][0];
                            potButtons[0].Draw(viewMatrix, Vector3.One);
                        }
                        if ((players[i].winningHands & 2) == 2 || (players[i].winningSubhands & 2) == 2) {
                            potButtons[1].position = Layout.PLAYER_SUBPOT_POSITION[dispOffset][1];
                            potButtons[1].Draw(viewMatrix, Vector3.One);
                        }
                        if ((players[i].winningHands & 4) == 4 || (players[i].winningSubhands & 4) == 4) {
                            potButtons[2].position = Layout.PLAYER_SUBPOT_POSITION[dispOffset][2];
                            potButtons[2].Draw(viewMatrix, Vector3.One);
                        }
                        if ((players[i].winningHands & 8) == 8 || (players[i].winningSubhands & 8) == 8) {
                            potButtons[3].position = Layout.PLAYER_SUBPOT_POSITION[dispOffset][3];
                            potButtons[3].Draw(viewMatrix, Vector3.One);
                        }
                        if ((players[i].winningHands & 16) == 16 || (players[i].winningSubhands & 16) == 16) {
                            potButtons[4].position = Layout.PLAYER_SUBPOT_POSITION[dispOffset][4];
                            potButtons[4].Draw(viewMatrix, Vector3.One);
                        }
                        if ((players[i].winningHands & 32) == 32 || (players[i].winningSubhands & 32) == 32) {
                            potButtons[5].position = Layout.PLAYER_SUBPOT_POSITION[dispOffset][5];
                            potButtons[5].Draw(viewMatrix, Vector3.One);
                        }
                    }
                }
            }

            //Enables betting GUI for local player and pot
            if (currentState == Substate.BET)
            {
                // The pad is shown only on the local player's turn and only until that player
                // acts.
                if (currentPlayer == localIndex && !ready[currentPlayer])
                {
                    //Action pad for betting
                    if (isRaising)
                    {
                        // While raising, A confirms the amount and B returns to the action pad.
                        betPad.Draw(viewMatrix);
                        buttonA.Draw(viewMatrix, Vector3.One);
                        buttonAConfirmText.Draw(viewMatrix, Vector3.One);
                        buttonB.Draw(viewMatrix, Vector3.One);
                        buttonBText.Draw(viewMatrix, Vector3.One);
                    }
                    else
                    {
                        pad.Draw(viewMatrix);
                        buttonA.Draw(viewMatrix, Vector3.One);
                        buttonASelectText.Draw(viewMatrix, Vector3.One);
                    }
                }

                //Draws overlay model for raising
                if (isRaising)
                {
                    // The bet frame turns green while an amount is being chosen.
                    betBorder.Draw(viewMatrix, Vector3.UnitY);
                    raiseText.Draw(viewMatrix, Vector3.One);
                }
                else
                {
                    betBorder.Draw(viewMatrix, Vector3.One);
                    betText.Draw(viewMatrix, Vector3.One);
                }

                //Draws current quantity of bet/raise for wagering
                betModel.Draw(viewMatrix, Vector3.One);
            }
        }

        /// <summary>
        /// Draws the avatar of each visible seated player, then the hand-card models attached to
        /// that avatar's hand bone, switching depth modes between the two passes.
        /// </summary>
        public void DrawAvatars() {

            //Draws animated avatars
            for (int i = 0; i < avatarRenderer.Length; i++) {
                // Seats with no renderer, or hidden by PlayerIsVisible during close-up turns, are
                // skipped.
                if (players[i] != null && avatarRenderer[i] != null && PlayerIsVisible(i)) {
                    avatarRenderer[i].LightColor = Vector3.One;
                    // White key light with a third-strength ambient light.
                    avatarRenderer[i].AmbientLightColor = Vector3.One / 3;
                    avatarRenderer[i].View = tableView;
                    avatarRenderer[i].LightDirection = -avatarLight;
                    // The body pose comes from the animation player, the face from the expression
                    // animation.
                    avatarRenderer[i].Draw(avatarPlayer[i].BoneTransforms, avatarAnim[i].Expression);
                }
            }
            // Hand cards read depth so the avatar body can hide them.
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

            //Draws poker card on avatar hands
            for (int i = 0; i < avatarRenderer.Length; i++) {
                // Cards follow the bone matrices, which exist only after the renderer has loaded.
                if (players[i] != null && avatarRenderer[i] != null && avatarRenderer[i].IsLoaded && PlayerIsVisible(i)) {
                    for (int j = 0; j < handCards[i].Length; j++) {
                        //Uses animate matrix and draws hand texture
                        handCards[i][j].rotation = avatarHandMatrix * avatarBones[i][42];
                        handCards[i][j].Draw(tableView, Vector3.One);
                    }
                }
            }
            // Depth is turned off again for the GUI pass that follows in Draw.
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.None;
        }

        //Helper method for animation 
        private static void BonesToWorldSpace(AvatarRenderer renderer, Animation.AnimationPlayer animation, List<Matrix> boneToUpdate) {
            // Fills boneToUpdate with world matrices: each bone is its animated transform times
            // its bind pose times its parent's world matrix, and root bones (parent -1) use the
            // renderer's World. Walking in index order relies on each parent index coming before
            // its children.
            IList<Matrix> bindPose = renderer.BindPose;
            IList<Matrix> boneTransforms = animation.BoneTransforms;
            IList<int> parentBones = renderer.ParentBones;

            for (int i = 0; i < AvatarRenderer.BoneCount; i++) {
                Matrix parentBone = parentBones[i] != -1
                                        ? boneToUpdate[parentBones[i]]
                                        : renderer.World;

                // The parent must already be filled in this pass, or last frame's matrix would be
                // used.
                boneToUpdate[i] = Matrix.Multiply(Matrix.Multiply(boneTransforms[i], bindPose[i]), parentBone);
            }
        }

        /// <summary>
        /// Draws the room, its shadow, the chairs and the table with their shader matrices, then
        /// each visible seat's chip tray, and the dealt-card models while cards are being dealt.
        /// </summary>
        public void DrawRoom() {
            //Draws table room model
            Matrix[] transforms = new Matrix[roomModel.Bones.Count];
            // Absolute bone transforms give each mesh its world matrix.
            roomModel.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in roomModel.Meshes) {
                foreach (Effect currentEffect in mesh.Effects) {
                    currentEffect.Parameters["WorldXf"].SetValue(transforms[mesh.ParentBone.Index]);
                    // The inverse transpose world matrix is what the shader uses for normals, and
                    // the inverted view gives it the eye position.
                    currentEffect.Parameters["WorldITXf"].SetValue(Matrix.Transpose(Matrix.Invert(transforms[mesh.ParentBone.Index])));
                    currentEffect.Parameters["WvpXf"].SetValue((transforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(Vector3.Zero)) * tableView * projMatrix);
                    currentEffect.Parameters["ViewIXf"].SetValue(Matrix.Invert(tableView));
                }
                mesh.Draw();
            }
            // The shadow is drawn over the room with ROOM_ALPHA transparency.
            shadowModel.Draw(tableView, Vector3.One, Constants.ROOM_ALPHA);

            //Draws table chair model
            transforms = new Matrix[chairModel.Bones.Count];
            // Chairs use the same shader parameters as the room.
            chairModel.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in chairModel.Meshes) {
                foreach (Effect currentEffect in mesh.Effects) {
                    currentEffect.Parameters["WorldXf"].SetValue(transforms[mesh.ParentBone.Index]);
                    currentEffect.Parameters["WorldITXf"].SetValue(Matrix.Transpose(Matrix.Invert(transforms[mesh.ParentBone.Index])));
                    currentEffect.Parameters["WvpXf"].SetValue((transforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(Vector3.Zero)) * tableView * projMatrix);
                    currentEffect.Parameters["ViewIXf"].SetValue(Matrix.Invert(tableView));
                }
                mesh.Draw();
            }

            //Draws table model
            transforms = new Matrix[tableModel.Bones.Count];
            // The table uses the same shader parameters.
            tableModel.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in tableModel.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    currentEffect.Parameters["WorldXf"].SetValue(transforms[mesh.ParentBone.Index]);
                    currentEffect.Parameters["WorldITXf"].SetValue(Matrix.Transpose(Matrix.Invert(transforms[mesh.ParentBone.Index])));
                    currentEffect.Parameters["WvpXf"].SetValue((transforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(Vector3.Zero)) * tableView * projMatrix);
                    currentEffect.Parameters["ViewIXf"].SetValue(Matrix.Invert(tableView));
                }
                mesh.Draw();
            }

            //Draws chip buy-in and draw 
            for (int i = 0; i < players.Length; i++) {
                // Trays of hidden seats are skipped during close-up turns.
                if (players[i] != null && PlayerIsVisible(i)) {
                    //Draw player's chip tray with current bank
                    chipTrays[i].Draw(tableView);
                }
            }
            // Dealt-card models appear only in the deal substates, for in-hand seats whose
            // showDraw flag is still set.
            if (currentState == Substate.DEAL_ALL || currentState == Substate.DEAL_EXTRA || currentState == Substate.DEAL_SPIT) {
                for (int i = 0; i < players.Length; i++) {
                    if (players[i] != null && players[i].inHand && showDraw[i]) {
                        drawCardModels[i].Draw(tableView, Vector3.One);
                    }
                }
            }
        }
        #endregion


        #region update

        /// <summary>
        /// This is called when the game should update itself.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //Updates transparent glow of model
            UpdateGlow();

            //Updates all avatars and timers
            UpdateAvatars(gameTime);

            //Isolate active player in turn
            if (currentState == Substate.BET || currentState == Substate.CARD_SELECTION)
            {
                // During betting and card selection the scene camera looks from the acting seat;
                // otherwise it looks down from above.
                tableView = Matrix.CreateLookAt(playerCamera[currentPlayer].getPosition(),
                    playerCamera[currentPlayer].getPosition() + playerCamera[currentPlayer].getHeading(), playerCamera[currentPlayer].getUp());
            }
            else
            {
                tableView = Matrix.CreateLookAt(tableCamera.getPosition(),
                    tableCamera.getPosition() + tableCamera.getHeading(), tableCamera.getUp());
            }

            //Checks input, updates network messages, updates game substate, & updates pause screen
            HandleInput(gameTime);
            // Order per frame: input first so a local action is sent this frame, then incoming
            // packets, then the substate step, then the pause check, which may quit.
            UpdateNetworking();
            UpdateSubstate();
            UpdatePause();
        }

        /// <summary>
        /// Runs every frame. When the transition time is reached it stops the timer, leaves pause
        /// if the menu was rotating out, and quits if cash-out was chosen.
        /// </summary>
        public void UpdatePause()
        {
            //Reset when limit is reached
            if (pauseTimer.ElapsedMilliseconds >= Constants.MENU_TRANSITION_TIMER)
            {
                // A stopped timer makes the menu draw still in DrawPauseGUI.
                pauseTimer.Stop();
                if (rotateOut)
                {
                    paused = false;
                }
                if (exiting)
                {
                    QuitGame();
                }
            }
        }

        /// <summary>
        /// Records earnings as cash minus buy-in (cash 1500 with buy-in 1000 adds 500), disposes
        /// the session, saves the profile, pops this state and restores the menu music.
        /// </summary>
        public void QuitGame()
        {
            if (players[localIndex] != null) {
                // Only a seated local player has earnings to record.
                profile.ChangeProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.EARNINGS, players[localIndex].Cash - buyInAmount);
            }
            //Disposes of network object
            if (session != null)
            {
                // Disposing the session also ends it for this machine.
                session.Dispose();
            }
            profile.SaveProfile();
            // Removes this state from the state stack.
            base.parent.Pop();

            //Resumes menu song
            audio.StopMusic();
            audio.PlayMusic("track-menu");
        }

        /// <summary>
        /// Per seat, every frame: advances the expression, returns finished one-shot animations to
        /// idle, hides the dealt-card model once its timer expires, and updates the body animation
        /// and world-space bones for loaded avatars.
        /// </summary>
        public void UpdateAvatars(GameTime gameTime) {

            //Updates animation for avatars along motion timers
            for (int i = 0; i < Constants.MAX_PLAYER_COUNT; i++)
            {
                // Expression animations run for every seat, seated or not.
                avatarAnim[i].Update(gameTime.ElapsedGameTime, true);
                // Only one-shot clips start avatarTimer, so idle clips with a stopped timer never
                // reach this test.
                if (avatarTimer[i].ElapsedMilliseconds >= avatarPlayer[i].Length.TotalMilliseconds) {
                    avatarTimer[i].Reset();
                    if (players[i] != null) {
                        // Players still holding cards go back to the idle-with-cards clip.
                        if (players[i].inHand && players[i].IsHoldingCards()) {
                            players[i].animState = AnimationType.IDLE_CARDS;
                            UpdateAnimation(i);
                        }
                        else {
                            players[i].animState = AnimationType.IDLE;
                            UpdateAnimation(i);
                        }
                    }
                }
                // Hide the dealt card after SHOW_DRAW_TIMER milliseconds.
                if (showDraw[i] && drawTimer[i].ElapsedMilliseconds >= Constants.SHOW_DRAW_TIMER) {
                    showDraw[i] = false;
                    drawTimer[i].Stop();
                }
                // Bones are rebuilt only after the renderer has loaded its skeleton.
                if (avatarRenderer[i] != null && avatarRenderer[i].IsLoaded) {
                    avatarPlayer[i].Update(gameTime.ElapsedGameTime, avatarLoop[i]);
                    BonesToWorldSpace(avatarRenderer[i], avatarPlayer[i], avatarBones[i]);
                }
            }
        }

        /// <summary>
        /// Brings this peer's game object up to the substate index a remote peer reported before
        /// its action is applied, by forcing UpdateSubstate steps with timerBypass. Waiting players
        /// do not advance because they do not take part in the hand.
        /// </summary>
        public void SafeNetworkUpdate(int updateState) {
            if (!players[localIndex].isWaiting) {
                // Each forced step may change currentGame.currentState; the loop stops once it
                // reaches the reported index.
                while(currentGame.currentState < updateState) {
                    timerBypass = true;
                    UpdateSubstate();
                }
            }
        }

        #region networking
        /// <summary>
        /// Reads every pending packet and dispatches on its leading type byte, then pumps the
        /// session. Each branch must read exactly the fields the matching sender wrote, in the same
        /// order.
        /// </summary>
        public void UpdateNetworking()
        {
            //Reads data stream from the network
            while (localGamer != null && localGamer.IsDataAvailable)
            {
                NetworkGamer sender;
                localGamer.ReceiveData(packetReader, out sender);
                // Packets from this machine are ignored; local actions were applied when they were
                // sent.
                if (!sender.IsLocal)
                {
                    NetInfoType type = (NetInfoType)packetReader.ReadByte();
                    //Initializes player data for all players
                    if (type == NetInfoType.NEW_PLAYER)
                    {
                        // Reads the fields written by NSGamerJoined for NEW_PLAYER.
                        byte newIndex = packetReader.ReadByte();
                        byte newPlayerId = packetReader.ReadByte();
                        long newCash = packetReader.ReadInt64();
                        string newGamertag = packetReader.ReadString();
                        // Seat indexes out of range are dropped.
                        if (newIndex < players.Length)
                        {
                            PlayerJoined(newIndex, newPlayerId, newCash, newGamertag);
                        }
                    }
                    //Receives player ID info from host (Host player only)
                    else if (type == NetInfoType.INDEX) {
                        byte toID = packetReader.ReadByte();
                        // Only the addressed joiner applies INDEX: game type, hand count, every
                        // other seated player with cash and waiting flag, and the dealer.
                        if (toID == localGamer.Id)
                        {
                            gameType = (GameType)packetReader.ReadByte();
                            handCount = packetReader.ReadInt32();
                            for (int i = 0; i < players.Length; i++) {
                                if (packetReader.ReadBoolean()) {
                                    byte index = packetReader.ReadByte();
                                    byte newId = packetReader.ReadByte();
                                    long newCash = packetReader.ReadInt64();
                                    string newGamertag = packetReader.ReadString();
                                    bool newWaiting = packetReader.ReadBoolean();
                                    if (index < players.Length) {
                                        PlayerJoined(index, newId, newCash, newGamertag);
                                        // Players who were waiting on the host keep waiting here
                                        // too.
                                        PlayerByID(newId).isWaiting = newWaiting;
                                    }
                                }
                            }
                            // Dealer sent by ID, mapped back to this peer's seat array.
                            dealer = IndexByID(packetReader.ReadByte());
                            currentPlayer = dealer;
                            // Dealer badge at the dealer's offset from the local seat; with
                            // localIndex 3 and dealer 1, the slot is MAX_PLAYER_COUNT - 2.
                            if (dealer < localIndex)
                            {
                                dealerButton.position = Layout.PLAYER_BUTTON_POSITION[Constants.MAX_PLAYER_COUNT - localIndex + dealer];
                            }
                            else
                            {
                                dealerButton.position = Layout.PLAYER_BUTTON_POSITION[dealer - localIndex];
                            }

                            //Send new avatar info
                            SendAvatar(true, 0);
                        }
                        else {
                            //Reads all PlayerJoined information for decoding
                            packetReader.ReadByte();
                            // Other peers still read every field in order so the reader stays
                            // aligned, then answer with their own avatar sent only to the joiner.
                            packetReader.ReadInt32();
                            for (int i = 0; i < players.Length; i++)
                            {
                                if (packetReader.ReadBoolean())
                                {
                                    packetReader.ReadByte();
                                    packetReader.ReadByte();
                                    packetReader.ReadInt64();
                                    packetReader.ReadString();
                                    packetReader.ReadBoolean();
                                }
                            }

                            packetReader.ReadByte();

                            // Each existing peer sends its avatar to the new joiner.
                            SendAvatar(false, toID);
                        }
                    }
                    else if (type == NetInfoType.SELECT)
                    {
                        //Calls selection callback with definition
                        SelectCallback((GameType)packetReader.ReadByte(), (Wild)packetReader.ReadByte(), packetReader.ReadInt32());
                    }
                    else if (type == NetInfoType.SYNC) {
                        // SYNC is sent by the host at the end of each hand: hand count, each
                        // seat's cash, game type, wild and the new dealer.
                        handCount = packetReader.ReadInt32();
                        // The seat count comes from the packet; unknown IDs are read but not
                        // applied.
                        int length = packetReader.ReadByte();
                        for (int i = 0; i < length; i++) {
                            if (packetReader.ReadBoolean()) {
                                Player tempPlayer = PlayerByID(packetReader.ReadByte());
                                long tempCash = packetReader.ReadInt64();
                                if (tempPlayer != null) {
                                    tempPlayer.Cash = tempCash;
                                    UpdateBankroll(tempPlayer);
                                }
                            }
                        }
                        // Game and wild are set before HandOver so the game-select panels match
                        // the host's.
                        gameType = (GameType)packetReader.ReadByte();
                        wildType = (Wild)packetReader.ReadByte();
                        // HandOver on a guest prunes, resets the panels and saves; it does not
                        // move the dealer, which is read next.
                        HandOver();
                        // Dealer and first selector come from the host.
                        dealer = IndexByID(packetReader.ReadByte());
                        currentPlayer = dealer;
                        if (dealer < localIndex) {
                            dealerButton.position = Layout.PLAYER_BUTTON_POSITION[Constants.MAX_PLAYER_COUNT - localIndex + dealer];
                        }
                        else {
                            dealerButton.position = Layout.PLAYER_BUTTON_POSITION[dealer - localIndex];
                        }
                    }
                    //Calls betting round callbacks with definition
                    else if (type == NetInfoType.CALL)
                    {
                        // CALL, RAISE, ALL_IN and FOLD carry the sender's substate so this peer
                        // catches up before applying the action; waiting players skip the action.
                        byte updateState = packetReader.ReadByte();
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            CallCallback(PlayerByID(sender.Id));
                        }
                    }
                    else if (type == NetInfoType.RAISE)
                    {
                        byte updateState = packetReader.ReadByte();
                        // The raise amount is on top of the current bet, as in RaiseCallback.
                        long tAmount = packetReader.ReadInt64();
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            RaiseCallback(PlayerByID(sender.Id), tAmount);
                        }
                    }
                    else if (type == NetInfoType.ALL_IN)
                    {
                        byte updateState = packetReader.ReadByte();
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            AllInCallback(PlayerByID(sender.Id));
                        }
                    }
                    else if (type == NetInfoType.FOLD)
                    {
                        byte updateState = packetReader.ReadByte();
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            FoldCallback(PlayerByID(sender.Id));
                        }
                    }
                    //Host calls for ante amounts
                    else if (type == NetInfoType.ANTE)
                    {
                        // Guests advance past the ante only on this packet; the host's subpot
                        // total replaces whatever the guest computed.
                        long tAmount = packetReader.ReadInt64();
                        if (!players[localIndex].isWaiting) {
                            pot.subpots[0].amount = tAmount;
                            UpdatePots();
                            NextState();
                        }
                    }
                    else if (type == NetInfoType.DEAL_ALL)
                    {
                        // DEAL_ALL deals one community card, or runs the Spit callback in Spit.
                        byte updateState = packetReader.ReadByte();
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            if (gameType == GameType.SPIT) {
                                spitCallback();
                            }
                            else {
                                DealCallback();
                            }
                        }
                    }
                    else if (type == NetInfoType.DEAL)
                    {
                        // DEAL names the receiving player by ID and the card's visibility; every
                        // peer draws from the same shuffled deck.
                        byte updateState = packetReader.ReadByte();
                        byte toID = packetReader.ReadByte();
                        Visibility vis = (Visibility)packetReader.ReadByte();
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            DealCallback(PlayerByID(toID), vis);
                        }
                    }
                    else if (type == NetInfoType.DISCARD)
                    {
                        byte updateState = packetReader.ReadByte();
                        // Length byte followed by one flag per card position.
                        bool[] newData = new bool[packetReader.ReadByte()];
                        for (int i = 0; i < newData.Length; i++) {
                            newData[i] = packetReader.ReadBoolean();
                        }
                        SafeNetworkUpdate(updateState);
                        if (!players[localIndex].isWaiting) {
                            DiscardCallback(PlayerByID(sender.Id), newData);
                        }
                    }
                    else if (type == NetInfoType.SPIT) {
                        byte updateState = packetReader.ReadByte();
                        SafeNetworkUpdate(updateState);
                        // A guest's Spit request is acted on only by the host.
                        if (!players[localIndex].isWaiting && session.IsHost) {
                            spitCallback();
                        }
                    }
                    else if (type == NetInfoType.AVATAR) {
                        //Read incoming buffer and place in avatar index
                        bool toAll = packetReader.ReadBoolean();
                        byte toID = packetReader.ReadByte();
                        int index = IndexByID(sender.Id);
                        int dataLength = packetReader.ReadInt32();
                        // A negative length or one longer than the bytes left skips the packet.
                        if (dataLength < 0 || dataLength > packetReader.Length - packetReader.Position) {
                            continue;
                        }
                        byte[] data = new byte[dataLength];
                        for (int i = 0; i < data.Length; i++) {
                            data[i] = packetReader.ReadByte();
                        }
                        // Applied only for a seated sender and when addressed to everyone or to
                        // this gamer.
                        if (index != -1 && (toAll || localGamer.Id == toID)) {
                            avatarDesc[index] = new AvatarDescription(data);
                            if (avatarDesc[index].IsValid) {
                                // Placed like every other avatar, rotated by seat index.
                                avatarRenderer[index] = new AvatarRenderer(avatarDesc[index]);
                                avatarRenderer[index].World = Matrix.CreateScale(39.37f) *
                                                            Matrix.CreateRotationY(MathHelper.Pi) *
                                                            Matrix.CreateTranslation(new Vector3(0, -11, -37)) *
                                                            Matrix.CreateRotationY(-index * MathHelper.PiOver4);
                                avatarRenderer[index].Projection = projMatrix;
                            }
                        }
                    }
                }
            }

            //Updates network session
            if (!session.IsDisposed) {
                try {
                    session.Update();
                }
                catch (Exception e) {
                    try {
                        // On a network failure the player gets a message box unless the guide is
                        // already open, then the table is left.
                        if (!Guide.IsVisible) {
                            Guide.BeginShowMessageBox("Error", "A network error occurred. Please create or join a new network game.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                        }
                    }
                    catch (Exception tempE) { }
                    // Leaving the table disposes the failed session.
                    QuitGame();
                }
            }
        }
        #endregion
        #endregion


        #region Input
        /* Overriden input methods. Use the
         * 'paused' member to determine
         * menu or game input
         */

        public override void Button_Back_Pressed()
        {
            // Back toggles the music on and off.
            base.Button_Back_Pressed();

            //Song playing function
            audio.ToggleMusic();
        }

        /// <summary>
        /// A confirms: in pause it picks the menu option; otherwise it runs the betting pad action,
        /// toggles a discard mark, asks for a Spit deal, or deals the chosen game, depending on the
        /// substate. In local play a press during another seat's turn also skips the wait.
        /// </summary>
        public override void Button_A_Pressed()
        {
            base.Button_A_Pressed();

            if (paused)
            {
                // Input is ignored while the menu is still rotating.
                if (!rotateOut && !pauseTimer.IsRunning)
                {
                    switch (pauseMenu)
                    {
                        case 0:
                            // Resume uses the same rotate-out path as the Start button.
                            Button_Start_Pressed();
                            break;
                        case 1:
                            // Cash-out rotates the menu out and UpdatePause quits when it
                            // finishes.
                            rotateOut = true;
                            exiting = true;
                            pauseTimer.Reset();
                            pauseTimer.Start();
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (!gameOver)
            {
                if (currentState == Substate.BET)
                {
                    if (!isRaising)
                    {
                        /* Use pad to determine available
                         * betting commands if not enabled.
                         */
                        switch (pad.Selected)
                        {
                            // UP is the bet or raise action. Without limit and with no bring-in
                            // pending, it opens amount entry; otherwise it bets a fixed amount
                            // when the stack allows.
                            case Pad.Direction.UP:
                                if (players[currentPlayer].ID == localPlayerID && players[currentPlayer].inHand && !ready[currentPlayer])
                                {
                                    // Non-limit games pick an amount with the bet pad.
                                    if (currentLimit != NSLimitType.LIMIT && !pot.mustBringIn)
                                    {
                                        isRaising = true;
                                        UpdateBetModel();
                                        break;
                                    }
                                    //Bet command
                                    else if (players[currentPlayer].Cash >= pot.currentBet + BetAmount - players[currentPlayer].betAmount)
                                    {
                                        // A pending bring-in, or a limit bet below one full bet,
                                        // is completed up to BetAmount: with BetAmount 20 and a
                                        // current bet of 5, the raise is 15.
                                        if (pot.mustBringIn || pot.currentBet < BetAmount && currentLimit == NSLimitType.LIMIT)
                                        {
                                            LocalRaiseCallback(players[currentPlayer], BetAmount - pot.currentBet);
                                        }
                                        else
                                        {
                                            LocalRaiseCallback(players[currentPlayer], BetAmount);
                                        }
                                        break;
                                    }
                                    //Bet all-in command
                                    else
                                    {
                                        // Short stacks that complete a bring-in still raise;
                                        // otherwise they go all-in.
                                        if (pot.mustBringIn || pot.currentBet < BetAmount && currentLimit == NSLimitType.LIMIT)
                                        {
                                            LocalRaiseCallback(players[currentPlayer], BetAmount - pot.currentBet);
                                        }
                                        else
                                        {
                                            profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.ALL_IN);
                                            LocalAllInCallback(players[currentPlayer]);
                                        }
                                        break;
                                    }
                                }
                                break;
                            // DOWN folds, but only while more than one player is still in the
                            // hand.
                            case Pad.Direction.DOWN:
                                if (players[currentPlayer].ID == localPlayerID && players[currentPlayer].inHand && !ready[currentPlayer])
                                {
                                    int remainingCount = 0;
                                    for (int i = 0; i < players.Length; i++)
                                    {
                                        if (players[i] != null && players[i].inHand)
                                        {
                                            remainingCount++;
                                        }
                                    }
                                    if (remainingCount > 1)
                                    {
                                        LocalFoldCallback(players[currentPlayer]);
                                        profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.FOLDED);
                                    }
                                }
                                break;
                            // LEFT raises by the limit's set size: one bet in limit,
                            // SPREAD_MULTIPLIER bets in spread limit, all-in in no limit, and the
                            // pot size in pot limit.
                            case Pad.Direction.LEFT:
                                if (players[currentPlayer].ID == localPlayerID && !players[currentPlayer].allIn && players[currentPlayer].inHand && !ready[currentPlayer])
                                {
                                    //Check if raise capped for fixed-limit
                                    if ((currentLimit == NSLimitType.LIMIT || currentLimit == NSLimitType.SPREAD_LIMIT) && pot.raiseCount >= Constants.RAISE_LIMIT)
                                    {
                                        LocalCallCallback(players[currentPlayer]);
                                        break;
                                    }

                                    //Can raise with remaining fixed bet amount                                        
                                    if (pot.mustBringIn || pot.currentBet < BetAmount && currentLimit == NSLimitType.LIMIT)
                                    {
                                        LocalRaiseCallback(players[currentPlayer], BetAmount - pot.currentBet);
                                        break;
                                    }

                                    //Raise nolimit and spread-limit 
                                    switch (currentLimit)
                                    {
                                        case NSLimitType.LIMIT:
                                            LocalRaiseCallback(players[currentPlayer], BetAmount);
                                            break;
                                        case NSLimitType.SPREAD_LIMIT:
                                            LocalRaiseCallback(players[currentPlayer], BetAmount * BetTable.SPREAD_MULTIPLIER);
                                            break;
                                        case NSLimitType.NO_LIMIT:
                                            profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.ALL_IN);
                                            LocalAllInCallback(players[currentPlayer]);
                                            break;
                                        case NSLimitType.POT_LIMIT:
                                            // Pot-limit raise is the pot plus the amount needed to
                                            // call: a pot of 100, a current bet of 20 and nothing
                                            // put in yet gives a raise of 120.
                                            LocalRaiseCallback(players[currentPlayer], pot.Amount() + (pot.currentBet - players[currentPlayer].betAmount));
                                            break;
                                    }
                                }
                                break;
                            // RIGHT calls or checks; a stack smaller than the current bet goes
                            // all-in instead.
                            case Pad.Direction.RIGHT:
                                if (players[currentPlayer].ID == localPlayerID && players[currentPlayer].inHand && !ready[currentPlayer])
                                {
                                    if (players[currentPlayer].Cash >= pot.currentBet)
                                    {
                                        LocalCallCallback(players[currentPlayer]);
                                    }
                                    else
                                    {
                                        profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.ALL_IN);
                                        LocalAllInCallback(players[currentPlayer]);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // A while raising confirms the amount chosen with the bet pad and returns
                        // to the action pad.
                        isRaising = false;
                        if (currentLimit == NSLimitType.POT_LIMIT)
                        {
                            // calcAmount is the total the player must have: the current bet, plus
                            // the chosen raise, less chips already put in.
                            long calcAmount = pot.currentBet + BetAmount * betMultiplier - players[currentPlayer].betAmount;
                            // The raise part is capped at the pot plus the call amount: with a
                            // current bet of 20, BetAmount 10, multiplier 15 and a pot of 100, 170
                            // drops to 140.
                            if (calcAmount - pot.currentBet > pot.Amount() + pot.currentBet - players[currentPlayer].betAmount)
                            {
                                calcAmount = pot.Amount() + (pot.currentBet - players[currentPlayer].betAmount) + pot.currentBet;
                            }
                            if (players[currentPlayer].Cash >= calcAmount)
                            {
                                if (pot.mustBringIn)
                                {
                                    LocalRaiseCallback(players[currentPlayer], BetAmount - pot.currentBet);
                                }
                                else
                                {
                                    // The raise passed on is the part above the current bet: in
                                    // the example, 140 - 20 + 0 = 120.
                                    LocalRaiseCallback(players[currentPlayer], calcAmount - pot.currentBet + players[currentPlayer].betAmount);
                                }
                            }
                            else if (pot.mustBringIn)
                            {
                                LocalRaiseCallback(players[currentPlayer], BetAmount - pot.currentBet);
                            }
                            else
                            {
                                profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.ALL_IN);
                                LocalAllInCallback(players[currentPlayer]);
                            }
                        }
                        else if (players[currentPlayer].Cash >= pot.currentBet + BetAmount * betMultiplier - players[currentPlayer].betAmount)
                        {
                            // A pending bring-in or a limit bet below the chosen amount is
                            // completed to that amount.
                            if (pot.mustBringIn || pot.currentBet < BetAmount * betMultiplier && currentLimit == NSLimitType.LIMIT)
                            {
                                LocalRaiseCallback(players[currentPlayer], BetAmount * betMultiplier - pot.currentBet);
                            }
                            else
                            {
                                LocalRaiseCallback(players[currentPlayer], BetAmount * betMultiplier);
                            }
                        }
                        else if (pot.mustBringIn || pot.currentBet < BetAmount && currentLimit == NSLimitType.LIMIT)
                        {
                            LocalRaiseCallback(players[currentPlayer], BetAmount * betMultiplier - pot.currentBet);
                        }
                        else
                        {
                            profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.ALL_IN);
                            LocalAllInCallback(players[currentPlayer]);
                        }
                    }
                }
                else if (currentState == Substate.CARD_SELECTION)
                {
                    // Only the local player's own turn marks cards.
                    if (currentPlayer == localIndex)
                    {
                        //Draw card sound
                        audio.PlaySound("card");

                        //Discard the selected card
                        if (isDiscard[currentSelection])
                        {
                            // A marked card can always be unmarked.
                            isDiscard[currentSelection] = !isDiscard[currentSelection];
                            discardCount--;
                        }
                        else if (discardCount < maxDiscard)
                        {
                            // A new mark is allowed only while fewer than maxDiscard cards are
                            // marked; with a maximum of 3 and 3 marked, other cards stay unmarked.
                            isDiscard[currentSelection] = !isDiscard[currentSelection];
                            discardCount++;
                        }
                    }
                }
                else if (currentState == Substate.DEAL_SPIT)
                {
                    // The host runs the Spit deal directly; a guest asks the host with a SPIT
                    // packet.
                    if (session.IsHost)
                    {
                        spitCallback();
                    }
                    else
                    {
                        packetWriter.Write((byte)NetInfoType.SPIT);
                        packetWriter.Write((byte)currentGame.currentState);
                        localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                    }
                }
                else if (((int)currentState) == ((int)Substate.GAME_SELECT))
                {
                    // In trial mode only trial games can be dealt.
                    if (!Guide.IsTrialMode || Constants.TRIAL_GAMES[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]]) {
                        // In rotation mode the dealer picks a game only before the first hand.
                        if (!(Constants.GAME_ROTATION[(int)currentGameChoices] && handCount > 0)) {
                            for (int i = 0; i < players.Length; i++) {
                                // Only the local dealer on their turn, with enough cash for the
                                // ante, starts the hand.
                                if (players[i] != null && players[i].ID == localPlayerID && i == currentPlayer && players[i].Cash >= anteAmount) {
                                    LocalSelectCallback(Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection], (Wild)currentWild, sevenOut);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            //Quick skip for local play
            if (!paused && currentPlayer != localIndex && session.SessionType == NetworkSessionType.Local)
            {
                timerBypass = true;
            }
        }

        /// <summary>
        /// B leaves pause, or cancels amount entry and returns to the action pad.
        /// </summary>
        public override void Button_B_Pressed()
        {
            base.Button_B_Pressed();

            //Undo transition to unpause menu
            if (paused)
            {
                Button_Start_Pressed();
                return;
            }

            //Reverts back to action pad
            if (currentState == Substate.BET && isRaising)
            {
                isRaising = false;
                // The amount panel goes back to showing the current bet.
                betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(pot.currentBet) + " ", true, Color.White, Color.Black, Vector2.Zero);
            }
        }

        /// <summary>
        /// Y opens the marketplace from the trial pause menu, or confirms the discard or pai gow
        /// split on the local player's turn.
        /// </summary>
        public override void Button_Y_Pressed() {
            base.Button_Y_Pressed();

            if (paused) {
                if (Guide.IsTrialMode) {
                    try {
                        // Lacking purchase rights goes through the same error message as any other
                        // failure.
                        if (!currentGamer.Privileges.AllowPurchaseContent) {
                            throw new GamerPrivilegeException();
                        }
                        if (!Guide.IsVisible) {
                            Guide.ShowMarketplace(currentGamer.PlayerIndex);
                        }
                    }
                    catch (Exception e) {
                        if (!Guide.IsVisible) {
                            try {
                                Guide.BeginShowMessageBox("Error", "Could not open marketplace: you may not have permission to purchase this game or may not be signed in.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                            }
                            catch (Exception tempE) { }
                        }
                    }
                }
            }
            else if (currentState == Substate.CARD_SELECTION && players[currentPlayer] != null && players[currentPlayer].ID == localPlayerID && discardCount >= minDiscard && !hasDiscarded) {
                if (gameType == GameType.PAI_GOW_POKER || gameType == GameType.MINI_PAI_GOW_POKER) {
                    // The pai gow split is sent only if the player's legality check passes for the
                    // marked cards.
                    if (players[currentPlayer].LegalPaiGow(isDiscard)) {
                        hasDiscarded = true;
                        LocalDiscardCallback(players[currentPlayer], isDiscard);
                    }
                }
                else {
                    hasDiscarded = true;
                    LocalDiscardCallback(players[currentPlayer], isDiscard);
                }
            }
        }

        /// <summary>
        /// Start toggles pause, each way through a timed rotation.
        /// </summary>
        public override void Button_Start_Pressed()
        {
            base.Button_Start_Pressed();

            //Transition-rotates to unpause screen
            if (paused)
            {
                // A second press during the rotation is ignored.
                if (!rotateOut && !pauseTimer.IsRunning)
                {
                    rotateOut = true;
                    pauseTimer.Reset();
                    pauseTimer.Start();
                }
            }
            else
            {
                //Transition-rotates to pause screen
                paused = true;
                // The glow restarts dim each time the menu opens.
                glowAmount = 0.0f;
                glowIn = true;
                rotateOut = false;
                pauseTimer.Reset();
                pauseTimer.Start();
            }
        }

        /// <summary>
        /// Left moves the discard cursor, changes the baseball or wild option at game select, or
        /// selects the pad's left action or lowers the raise by 5 units.
        /// </summary>
        public override void Button_Left_Pressed()
        {
            base.Button_Left_Pressed();

            //Currently in pause menu
            if (paused)
            {
                return;
            }

            //Rotate player cards in draw selection/switch options
            if (currentState == Substate.CARD_SELECTION && currentPlayer == localIndex)
            {
                //Rotates selection arrow over player
                audio.PlaySound("menu-slide");
                // The cursor wraps from the first card to the last dealt position: with handSize
                // 5, going left from 0 lands on 4.
                currentSelection--;
                if (currentSelection < 0)
                {
                    currentSelection = handSize - 1;
                }
                selection.position = Layout.CURSOR_POSITION[currentSelection];
            }
            //Switch game options for game-select state
            else if (currentState == Substate.GAME_SELECT && currentPlayer == localIndex)
            {
                //Game change intercept sevenout toggler
                if (Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection] == GameType.BASEBALL)
                {
                    audio.PlaySound("menu-slide");
                    // For baseball Left and Right both toggle seven-out.
                    sevenOut = !sevenOut;
                    if (sevenOut)
                    {
                        sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_OUT, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    }
                    else
                    {
                        sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    }
                }
                else if (Constants.WILD_OPTION[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]] && !Constants.GAME_ROTATION[(int)currentGameChoices])
                {
                    audio.PlaySound("menu-slide");
                    // Wild options cycle through Text.WILD; rotation mode locks them.
                    currentWild--;
                    if (currentWild < 0)
                    {
                        currentWild = Text.WILD.Length - 1;
                    }
                    wildText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[currentWild], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                }
            }
            //Input betting system for player turn
            else if (currentState == Substate.BET && currentPlayer == localIndex)
            {
                if (!isRaising)
                {
                    pad.Selected = Pad.Direction.LEFT;
                }
                else
                {
                    betPad.Selected = Pad.Direction.LEFT;
                    // The raise multiplier steps by 5 and never drops below 1: 3 becomes 1.
                    betMultiplier -= 5;
                    if (betMultiplier < 1)
                    {
                        betMultiplier = 1;
                    }
                    // UpdateBetModel applies the limit and stack clamps and redraws the amount.
                    UpdateBetModel();
                }
                audio.PlaySound("menu-slide");
            }
        }

        /// <summary>
        /// Right mirrors Left: next card, next option, the pad's right action, or a raise 5 units
        /// higher.
        /// </summary>
        public override void Button_Right_Pressed()
        {
            base.Button_Right_Pressed();

            //Currently in pause menu
            if (paused)
            {
                return;
            }

            //Rotate player cards in draw selection/switch options
            if (currentState == Substate.CARD_SELECTION && currentPlayer == localIndex)
            {
                //Rotates selection arrow over player
                audio.PlaySound("menu-slide");
                currentSelection++;
                // The cursor wraps past the last dealt position back to the first.
                if (currentSelection > handSize - 1)
                {
                    currentSelection = 0;
                }
                selection.position = Layout.CURSOR_POSITION[currentSelection];
            }
            //Switch game options for game-select state
            else if (currentState == Substate.GAME_SELECT && currentPlayer == localIndex)
            {
                //Game change intercept sevenout toggler
                if (Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection] == GameType.BASEBALL)
                {
                    audio.PlaySound("menu-slide");
                    sevenOut = !sevenOut;
                    if (sevenOut)
                    {
                        sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_OUT, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    }
                    else
                    {
                        sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    }
                }
                else if (Constants.WILD_OPTION[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]] && !Constants.GAME_ROTATION[(int)currentGameChoices])
                {
                    audio.PlaySound("menu-slide");
                    currentWild++;
                    // Past the last wild option the cycle starts again at 0.
                    if (currentWild > Text.WILD.Length - 1)
                    {
                        currentWild = 0;
                    }
                    wildText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[currentWild], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                }
            }
            //Input betting system for player turn
            else if (currentState == Substate.BET && currentPlayer == localIndex)
            {
                if (!isRaising)
                {
                    pad.Selected = Pad.Direction.RIGHT;
                }
                else
                {
                    betPad.Selected = Pad.Direction.RIGHT;
                    // No upper bound here; UpdateBetModel clamps to the limit and the stack.
                    betMultiplier += 5;
                    UpdateBetModel();
                }
                audio.PlaySound("menu-slide");
            }
        }

        /// <summary>
        /// Up moves the pause selection, changes the game at game select, or selects the pad's up
        /// action or raises the amount by one unit.
        /// </summary>
        public override void Button_Up_Pressed()
        {
            base.Button_Up_Pressed();

            //Currently in pause menu
            if (paused)
            {
                audio.PlaySound("menu-slide");
                // The pause selection wraps from the top option to the bottom.
                pauseMenu--;
                if (pauseMenu < 0)
                {
                    pauseMenu = pauseOptions.Length - 1;
                }
            }
            //Switch game types for game-select state
            else if (currentState == Substate.GAME_SELECT  && currentPlayer == localIndex && !Constants.GAME_ROTATION[(int)currentGameChoices])
            {
                // The sound plays only when there is another game to move to; the index still
                // wraps.
                if (Constants.GAME_CHOICES[(int)currentGameChoices].Length > 1)
                {
                    audio.PlaySound("menu-slide");
                }
                currentSelection--;
                if (currentSelection < 0)
                {
                    currentSelection = Constants.GAME_CHOICES[(int)currentGameChoices].Length - 1;
                }
                // The game name, rules and pause title follow the selection straight away.
                gameText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.GAME[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                gameRules.Texture = asset.LoadRuleString((int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]);
                pauseGame.Texture = asset.LoadGameString((int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]);
            }
            //Input betting system for player turn
            else if (currentState == Substate.BET && currentPlayer == localIndex)
            {
                if (!isRaising)
                {
                    pad.Selected = Pad.Direction.UP;
                }
                else
                {
                    betPad.Selected = Pad.Direction.UP;
                    // One unit per press, against 5 for Left and Right.
                    betMultiplier++;
                    UpdateBetModel();
                }
                audio.PlaySound("menu-slide");
            }

        }

        /// <summary>
        /// Down mirrors Up: next pause option, next game, the pad's down action, or one unit less.
        /// </summary>
        public override void Button_Down_Pressed()
        {
            base.Button_Down_Pressed();

            //Currently in pause menu
            if (paused)
            {
                audio.PlaySound("menu-slide");
                pauseMenu++;
                if (pauseMenu >= pauseOptions.Length)
                {
                    // The pause selection wraps from the bottom option to the top.
                    pauseMenu = 0;
                }
            }
            //Switch game types for game-select state
            else if (currentState == Substate.GAME_SELECT  && currentPlayer == localIndex && !Constants.GAME_ROTATION[(int)currentGameChoices])
            {
                if (Constants.GAME_CHOICES[(int)currentGameChoices].Length > 1)
                {
                    audio.PlaySound("menu-slide");
                }
                currentSelection++;
                if (currentSelection > Constants.GAME_CHOICES[(int)currentGameChoices].Length - 1)
                {
                    currentSelection = 0;
                }
                gameText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.GAME[(int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                gameRules.Texture = asset.LoadRuleString((int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]);
                pauseGame.Texture = asset.LoadGameString((int)Constants.GAME_CHOICES[(int)currentGameChoices][currentSelection]);
            }
            //Input betting system for player turn
            else if (currentState == Substate.BET && currentPlayer == localIndex)
            {
                if (!isRaising)
                {
                    pad.Selected = Pad.Direction.DOWN;
                }
                else
                {
                    betPad.Selected = Pad.Direction.DOWN;
                    // The multiplier never drops below 1.
                    betMultiplier--;
                    if (betMultiplier < 1)
                    {
                        betMultiplier = 1;
                    }
                    UpdateBetModel();
                }
                audio.PlaySound("menu-slide");
            }
        }
        #endregion


        #region Substate cycle and callbacks
        /// <summary>
        /// Advances the current substate once STATE_TIMER for that substate has elapsed, or at once
        /// when timerBypass is set, and runs a pending AI bet after AI_TIMER. timerBypass lasts for
        /// this one call only.
        /// </summary>
        public void UpdateSubstate()
        {
            //Update one frame per timer tick
            if (stateTimer.ElapsedMilliseconds >= Constants.STATE_TIMER[(int)currentState] || timerBypass)
            {
                switch (currentState)
                {
                    case Substate.DEAL_ALL:
                        UpdateDeal();
                        break;
                    case Substate.DEAL_SPIT:
                        UpdateDeal();
                        break;
                    case Substate.DEAL_COMMUNITY:
                        UpdateDealCommunity();
                        break;
                    case Substate.BET:
                        UpdateBet();
                        break;
                    case Substate.CARD_SELECTION:
                        UpdateDiscard();
                        break;
                    case Substate.SHOWDOWN:
                        // Only a local session or the host ends the hand; guests wait for the SYNC
                        // packet, which calls HandOver.
                        if (session.SessionType == NetworkSessionType.Local || session.IsHost) {
                            HandOver();
                        }
                        break;
                    default:
                        break;
                }
                // Every step restarts the substate timer.
                stateTimer.Reset();
                stateTimer.Start();
            }

            // aiTimer runs only during local play while an AI seat is to bet.
            if (aiTimer.IsRunning)
            {
                //Wait until ai thinks before choosing bet
                if (aiTimer.ElapsedMilliseconds >= Constants.AI_TIMER || timerBypass)
                {
                    // Reset also stops the timer, so each AI turn waits once.
                    aiTimer.Reset();
                    UpdateAIBet();
                }
            }

            timerBypass = false;
        }

        /// <summary>
        /// Moves the discard turn round the table and advances the game once every in-hand player
        /// has chosen.
        /// </summary>
        public void UpdateDiscard()
        {
            //If not all players ready, set next current player to discard
            if (AllPlayersReady())
            {
                // Everyone has chosen; the game moves on.
                NextState();
            }
            else if(ready[currentPlayer])
            {
                IncrementPlayer();
                // The next in-hand seat is told it is its turn to discard.
                players[currentPlayer].PlayerTurnToDiscard(minDiscard, maxDiscard);
            }
        }

        /// <summary>
        /// Moves the betting turn to the next in-hand seat once the current one has acted, and
        /// advances the game once everyone is ready.
        /// </summary>
        public void UpdateBet()
        {
            //If not all players ready, set next current player to bet
            if (AllPlayersReady())
            {
                NextState();
            }
            else if(ready[currentPlayer])
            {
                IncrementPlayer();
                // Local AI seats bet after the AI delay; other seats are told at once.
                if (session.SessionType == NetworkSessionType.Local && currentPlayer != localIndex) {
                    aiTimer.Start();
                }
                else {
                    players[currentPlayer].PlayerTurnToBet();
                }
                if (currentPlayer == localIndex)
                {
                    // The pad offers only the actions valid for the local player's situation.
                    UpdatePad();
                }
            }
        }

        /// <summary>
        /// Deals one card per step to the next in-hand seat after the current player, then advances
        /// once every in-hand seat has one.
        /// </summary>
        public void UpdateDeal()
        {
            //If not all players ready, deal next card callback to player
            if (AllPlayersReady())
            {
                NextState();
            }
            else
            {
                //Determines player to deal cards to
                IncrementPlayer();
                // IncrementPlayer already stops only on seated in-hand players.
                while (players[currentPlayer] == null || !players[currentPlayer].inHand)
                {
                    IncrementPlayer();
                }

                // Only a local session or the host deals; guests receive the same cards through
                // DEAL packets.
                if (session.SessionType == NetworkSessionType.Local || session.IsHost) {
                    LocalDealCallback(players[currentPlayer], currentVisible);

                    //Avoid infinite dealing to single player
                    ready[currentPlayer] = true;
                }
            }
        }

        /// <summary>
        /// The host or local session deals the community card; DealCallback() moves the game on.
        /// </summary>
        public void UpdateDealCommunity()
        {
            if (session.SessionType == NetworkSessionType.Local || session.IsHost) {
                LocalDealCallback();
            }
        }

        /// <summary>
        /// Returns the second-largest stack (cash plus chips already in this round) among in-hand
        /// players, the most any one player can be matched. Stacks of 500, 300 and 200 give 300;
        /// two stacks of 500 give 500.
        /// </summary>
        public long MaxAllIn()
        {
            long secondMax = 0;
            long max = 0;
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    // The >= test lets an equal top stack push the old maximum into second place.
                    if (players[i].Cash + players[i].betAmount >= max)
                    {
                        secondMax = max;
                        max = players[i].Cash + players[i].betAmount;
                    }
                    else if (players[i].Cash + players[i].betAmount > secondMax)
                    {
                        secondMax = players[i].Cash + players[i].betAmount;
                    }
                }
            }
            return secondMax;
        }

        /// <summary>
        /// True when no seated in-hand player is still unready; also true when nobody is in the
        /// hand.
        /// </summary>
        public bool AllPlayersReady()
        {
            //Determines player readiness
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand && !ready[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts a new round of turns. In BET only seated players are cleared and all-in players
        /// stay ready because they cannot act; in every other substate all seats are cleared.
        /// </summary>
        public void ResetReady()
        {
            //Resets current bet multiplier
            betMultiplier = 1;

            //Resets readiness of players
            for (int i = 0; i < players.Length; i++)
            {
                if (currentState != Substate.BET || players[i] != null)
                {
                    ready[i] = false;
                }
                if (currentState == Substate.BET && players[i] != null && players[i].allIn)
                {
                    ready[i] = true;
                }
            }
        }

        /// <summary>
        /// Moves currentPlayer to the next seated in-hand player, wrapping past the last seat.
        /// Callers need at least one such player, since the search runs until it finds one.
        /// </summary>
        public void IncrementPlayer()
        {
            //Increments to nearest non-null player in list
            if (++currentPlayer >= players.Length)
            {
                currentPlayer = 0;
            }
            while (players[currentPlayer] == null || !players[currentPlayer].inHand)
            {
                if (++currentPlayer >= players.Length)
                {
                    currentPlayer = 0;
                }
            }
        }

        /// <summary>
        /// Clears raise entry and all action labels, then lets the game object pick the next
        /// substate.
        /// </summary>
        public void NextState()
        {
            //Resets raising state
            isRaising = false;

            //Resets player display icons
            foreach (BasicModel iterator in actionModels)
            {
                iterator.texture = actions[0];
            }

            //Increments game to next state
            currentGame.NextState();
        }
        
        /* NOTE: These are the local 
         * callbacks, they manage sending the network 
         * send-data and call the appropriate state method
         * also
         */
        public void LocalSelectCallback(GameType newGame, Wild newWild, bool newOption)
        {
            //Generates a random integer corresponding to a time based on TICKS for shuffle seed
            int newSeed = (int)DateTime.Now.Ticks;

            // The shuffle seed comes from the clock and travels in the SELECT packet so all peers
            // shuffle alike. For baseball the wild byte holds seven-out as 1 or 0.
            byte realTag = (byte)newWild;
            if (newGame == GameType.BASEBALL)
            {
                realTag = newOption ? (byte)1 : (byte)0;
            }

            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                // SELECT layout: type, game, wild or seven-out byte, Int32 seed.
                packetWriter.Write((byte)NetInfoType.SELECT);
                packetWriter.Write((byte)newGame);
                packetWriter.Write(realTag);
                packetWriter.Write(newSeed);
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }

            //Baseball condensed-wild callback
            if (newGame == GameType.BASEBALL)
            {
                // Baseball's seven-out is passed on as wild value 1 or 0.
                SelectCallback(newGame, (Wild)(newOption ? 1 : 0), newSeed);
            }
            else
            {
                SelectCallback(newGame, newWild, newSeed);
            }
        }

        /// <summary>
        /// Each Local* callback sends the action to the other peers with the sender's substate,
        /// then applies it here at once.
        /// </summary>
        public void LocalAllInCallback(Player player)
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                packetWriter.Write((byte)NetInfoType.ALL_IN);
                packetWriter.Write((byte)currentGame.currentState);  // If player is saying all-in, the have to be
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder); // at the most up-to-date state (betting)
            }
            AllInCallback(player);
        }

        /// <summary>
        /// Fold sent and applied in the same way.
        /// </summary>
        public void LocalFoldCallback(Player player)
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                packetWriter.Write((byte)NetInfoType.FOLD);
                packetWriter.Write((byte)currentGame.currentState);  // If player is saying fold, the have to be
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder); // at the most up-to-date state (betting)
            }
            FoldCallback(player);
        }

        /// <summary>
        /// The raise amount is above the current bet.
        /// </summary>
        public void LocalRaiseCallback(Player player, long amount)
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                packetWriter.Write((byte)NetInfoType.RAISE);
                packetWriter.Write((byte)currentGame.currentState);
                packetWriter.Write(amount);
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
            RaiseCallback(player, amount);
        }

        /// <summary>
        /// Call sent and applied in the same way.
        /// </summary>
        public void LocalCallCallback(Player player)
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                packetWriter.Write((byte)NetInfoType.CALL);
                packetWriter.Write((byte)currentGame.currentState); //If the player is calling, the host has to at least be in a betting round
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
            CallCallback(player);
        }

        //Networked hook that sends discard data
        public void LocalDiscardCallback(Player player, bool[] discards)
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                // DISCARD layout: substate, a length byte, then one flag per card position.
                packetWriter.Write((byte)NetInfoType.DISCARD);
                packetWriter.Write((byte)currentGame.currentState);
                packetWriter.Write((byte)discards.Length);
                for (int i = 0; i < discards.Length; i++) {
                    packetWriter.Write(discards[i]);
                }
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
            DiscardCallback(player, discards);
        }
        
        //Networked hook that sends dealall data
        public void LocalDealCallback()
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                // Community deal from the host.
                packetWriter.Write((byte)NetInfoType.DEAL_ALL);
                packetWriter.Write((byte)currentGame.currentState);
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
            DealCallback();
        }

        public void LocalDealCallback(Player player, Visibility visibility)
        {
            //Networked play only sends data
            if (session.SessionType != NetworkSessionType.Local)
            {
                // Single-card deal from the host, naming the receiving player by ID.
                packetWriter.Write((byte)NetInfoType.DEAL);
                packetWriter.Write((byte)currentGame.currentState);
                packetWriter.Write(player.ID);
                packetWriter.Write((byte)visibility);
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
            DealCallback(player, visibility);
        }

        /// <summary>
        /// Reached on every peer with the same game, wild and seed; it starts the hand and gives
        /// control to the game object.
        /// </summary>
        private void SelectCallback(GameType newGame, Wild newWild, int newSeed)
        {
            //Call this function from local callback or network class
            NewGame(newGame, newWild, newSeed);
            NextState();
        }

        /// <summary>
        /// Puts a player all-in, limited by MaxAllIn, marks them ready, shows the all-in label and
        /// checks whether betting can end. A player already all-in is only marked ready again.
        /// </summary>
        private void AllInCallback(Player player) {
            //Adds chips to pot and unreadies players (betting)
            if (!player.allIn) {
                long maxAllIn;
                // The bet is capped at the largest amount anyone else can match: a stack of 500
                // against MaxAllIn 300 becomes 300.
                if (MaxAllIn() < player.Cash + player.betAmount) {
                    maxAllIn = MaxAllIn();
                }
                else {
                    maxAllIn = player.betAmount + player.Cash;
                }
                // When the pot reports the all-in as a raise, everyone else must act again.
                if (pot.AllIn(player, MaxAllIn())) {
                    ResetReady();
                }

                //Updates player bet counter
                player.betAmount = maxAllIn;
                UpdatePots();
                
                //Adds player action to index
                for (int i = 0; i < players.Length; i++) {
                    if (players[i] == player) {
                        player.animState = AnimationType.BET_CARDS;
                        UpdateAnimation(i);
                        players[i].allIn = true;
                        UpdateBankroll(players[i]);

                        //If all in is called on same hand
                        actionModels[i].texture = actions[5];
                        // The all-in player is ready and skipped for the rest of the round.
                        ready[i] = true;
                        break;
                    }
                }
                //Play sound
                audio.PlayDelayedSound("chips", Constants.BET_SOUND_DELAY);
            }
            else {
                for (int i = 0; i < players.Length; i++) {
                    if (players[i] == player) {
                        ready[i] = true;
                        actionModels[i].texture = actions[5];
                        break;
                    }
                }
            }
            // The amount panel shows the new current bet.
            betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(pot.currentBet) + " ", true, Color.White, Color.Black, Vector2.Zero);
            
            //Checks for all-in player condition
            if (CheckPlayersAllIn()) {
                AllPlayersAllIn();
            }

            stateTimer.Reset();
            stateTimer.Start();
        }

        /// <summary>
        /// True when every in-hand player is all-in, or when only one still has chips and everyone
        /// is ready, so no further betting can happen.
        /// </summary>
        private bool CheckPlayersAllIn()
        {
            //If all players are all-in
            bool allAllIn = true;
            int playerCount = 0;
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand && !players[i].allIn)
                {
                    allAllIn = false;
                    playerCount++;
                }
            }
            return allAllIn || (playerCount == 1 && AllPlayersReady());
        }

        /// <summary>
        /// Prepares the run to showdown once nobody can bet: condenses the pots, marks other
        /// in-hand players all-in and shows their hands if discarding is over, and refreshes pots
        /// and bankrolls.
        /// </summary>
        private void AllPlayersAllIn()
        {
            //Sets to showdown when all players all-in
            pot.CondensePots();
            // Hands are revealed only after the discard rounds, so draw games keep cards hidden
            // until then.
            if (currentGame.doneDiscarding)
            {
                for (int i = 0; i < players.Length; i++)
                {
                    //Awards players order to minimize server/client showdown lag
                    if (players[i] != null && players[i].inHand && players[i].ID != localPlayerID) {
                        players[i].allIn = true;
                        if (!hideHand) {
                            players[i].ShowHand(true);
                        }
                    }
                }
            }
            //Check and update bankrolls
            UpdatePots();
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    UpdateBankroll(players[i]);
                }
            }
        }

        /// <summary>
        /// Takes the player out of the pot, plays the fold animation, clears the hand cards, marks
        /// them ready and checks whether betting can end.
        /// </summary>
        private void FoldCallback(Player player)
        {
            //Removes player from pot, ignores subsequent folds
            PlayerOut(player);
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] == player)
                {
                    player.animState = AnimationType.FOLD_CARDS;
                    for (int j = 0; j < handCards[i].Length; j++) {
                        handCards[i][j].texture = null;
                    }
                    UpdateAnimation(i);
                    actionModels[i].texture = actions[7];
                    ready[i] = true;
                    break;
                }
            }
            //Check if all others are all-in along this 1-card-left
            if (CheckPlayersAllIn()) {
                AllPlayersAllIn();
            }
            stateTimer.Reset();
            stateTimer.Start();
            audio.PlaySound("fold");
        }

        /// <summary>
        /// Raises by amount above the current bet. The chips moved are the current bet minus what
        /// the player has in plus amount: with a current bet of 20, 10 already in and a raise of
        /// 20, 30 chips go in and the new bet is 40. Raises the stack cannot cover, or that reach
        /// MaxAllIn, become all-ins.
        /// </summary>
        private void RaiseCallback(Player player, long amount)
        {
            //Determine bet call
            bool bringIn = pot.mustBringIn;
            long preBet = pot.currentBet;

            //Adds chips to pot and unreadies players
            if (pot.currentBet - player.betAmount + amount <= player.Cash)
            {
                // A total that reaches the most anyone can match is treated as all-in.
                if (pot.currentBet + amount >= MaxAllIn())
                {
                    // The local player goes through LocalAllInCallback so peers get the all-in
                    // too.
                    if (player.ID == localPlayerID) {
                        LocalAllInCallback(player);
                    }
                    else {
                        AllInCallback(player);
                    }
                }
                else {
                    // The pot takes the call part plus the raise.
                    pot.Raise(player, pot.currentBet - player.betAmount + amount);

                    //Updates player bet counter
                    player.betAmount = pot.currentBet;
                    // Everyone else must act again; the raiser is marked ready below.
                    ResetReady();
                    UpdatePots();

                    //Adds player action to index
                    for (int i = 0; i < players.Length; i++) {
                        if (players[i] == player) {
                            player.animState = AnimationType.BET_CARDS;
                            UpdateAnimation(i);
                            UpdateBankroll(players[i]);

                            //If raised bring-in or blind, otherwise raise
                            if (bringIn || preBet == 0) {
                                actionModels[i].texture = actions[3];
                            }
                            else {
                                actionModels[i].texture = actions[4];
                            }
                            ready[i] = true;
                            break;
                        }
                    }
                    betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(pot.currentBet) + " ", true, Color.White, Color.Black, Vector2.Zero);
                    stateTimer.Reset();
                    stateTimer.Start();

                    //Play sound
                    audio.PlayDelayedSound("chips", Constants.BET_SOUND_DELAY);
                }
            }
            else {
                if (player.ID == localPlayerID) {
                    LocalAllInCallback(player);
                }
                else {
                    AllInCallback(player);
                }
            }
        }

        /// <summary>
        /// Calls or checks when the player can cover the current bet and it is below MaxAllIn;
        /// otherwise the player goes all-in instead.
        /// </summary>
        private void CallCallback(Player player)
        {
            //Determine blinds and player ID
            bool bringIn = pot.mustBringIn;
            // Seat of the caller, used for its label, animation and ready flag.
            int index = IndexByID(player.ID);

            //Adds chips to pot and readies players
            if (pot.currentBet - player.betAmount < player.Cash && pot.currentBet < MaxAllIn())
            {
                // The pot takes the difference between the current bet and the player's bet.
                pot.Call(player);
                player.betAmount = pot.currentBet;
                UpdatePots();
                // A round bet still at zero after calling means the player checked.
                if (player.betAmount == 0)
                {
                    actionModels[index].texture = actions[2];
                    player.animState = AnimationType.CHECK_CARDS;

                    //Play sound
                    audio.PlayDelayedSound("cancel", Constants.CHECK_SOUND_DELAY);
                }
                else
                {
                    if (bringIn)
                    {
                        // Matching a bring-in gets its own label.
                        actionModels[index].texture = actions[6];
                    }
                    else {
                        actionModels[index].texture = actions[8];
                    }
                    player.animState = AnimationType.BET_CARDS;

                    //Play sound
                    audio.PlayDelayedSound("chips", Constants.BET_SOUND_DELAY);
                }
                UpdateAnimation(index);
                UpdateBankroll(player);
                // The caller is done for this round unless someone raises.
                ready[index] = true;
                stateTimer.Reset();
                stateTimer.Start();
            }
            else
            {
                if (player.ID == localPlayerID)
                {
                    LocalAllInCallback(player);
                }
                else
                {
                    AllInCallback(player);
                }
            }

        }

        /// <summary>
        /// Applies a player's selection. LOW_HAND moves the marked cards to the subhand and ranks
        /// both hands; the other types discard marked cards, drawing a replacement for each in
        /// REPLACE, and set the label and animation.
        /// </summary>
        private void DiscardCallback(Player player, bool[] discards)
        {
            //Discards cards from player hand
            int index = IndexByID(player.ID);
            if (discardType == SelectionType.LOW_HAND) {
                // The marks select the low hand and both hands are ranked again.
                player.SetSubhand(discards);
                player.RankHand();
                player.subHand.RankHand();
            }
            else {
                int actionCount = 0;
                // Walking from the last position keeps the indexes of earlier marked cards valid
                // while cards are removed.
                for (int i = discards.Length - 1; i >= 0; i--)
                {
                    if (discards[i])
                    {
                        actionCount++;
                        deck.Discard(player.Discard(i));
                        if (discardType == SelectionType.REPLACE)
                        {
                            player.AddCard(deck.GetNext(), Visibility.DOWN);
                        }
                    }
                }

                if (discardType == SelectionType.REPLACE)
                {
                    // Label 9 plus the count shows how many cards were replaced: 9 for none up to
                    // 13 for four.
                    actionModels[index].texture = actions[9 + actionCount];
                }
                else if (discardType == SelectionType.DISCARD)
                {
                    // Without replacements, the same number of hand-card models are cleared from
                    // the end.
                    int removeCount = actionCount;
                    for (int i = handCards[index].Length - 1; i >= 0; i--)
                    {
                        if (removeCount > 0 && handCards[index][i].texture != null)
                        {
                            handCards[index][i].texture = null;
                            removeCount--;
                        }
                    }
                }

                // Standing pat plays the check animation.
                if (actionCount == 0)
                {
                    player.animState = AnimationType.CHECK_CARDS;
                }
                else
                {
                    player.animState = AnimationType.DISCARD;

                    //Play sound
                    audio.PlaySound("card");
                }
                UpdateAnimation(index);
            }
            ready[index] = true;
            stateTimer.Reset();
            stateTimer.Start();
        }

        /// <summary>
        /// Deals one community card into the first free slot, to every in-hand player, and then
        /// advances the game except in Spit.
        /// </summary>
        private void DealCallback() {
            
            //Determines card
            Card newCard = deck.GetNext();

            //Play sound
            audio.PlaySound("card");

            //Deals card to all players
            for (int i = 0; i < communityModels.Length; i++)
            {
                if (communityModels[i].texture == null)
                {
                    communityModels[i].texture = cardTextures[Card.CardIndex(newCard)];
                    // The first pot border follows how many community cards are out: slot i filled
                    // picks border i + 1.
                    potModels[0].texture = potBorders[i + 1];
                    break;
                }
            }
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    players[i].AddCard(newCard, Visibility.COMMUNITY);
                    // The game object sees every card dealt so it can apply its own rules.
                    currentGame.CardDealt(players[i], newCard);
                }
            }

            //Condensed display for spit
            if (gameType != GameType.SPIT)
            {
                // In Spit the game object controls when dealing moves on.
                NextState();
            }
        }

        /// <summary>
        /// Deals the next card to one player with the given visibility, updating the avatar, hand
        /// cards and dealt-card model; with a null player the card goes straight to the discard
        /// pile.
        /// </summary>
        private void DealCallback(Player player, Visibility visibility)
        {
            //Determines deck card, allows discard if NULL player
            Card newCard = deck.GetNext();

            //Play sound
            audio.PlaySound("card");

            //Deals card at the most recent display to networked players
            if (player != null)
            {
                int index = IndexByID(player.ID);

                //Down or blind-reveal cards draw as back texture and display back animation
                if (visibility == Visibility.DOWN || visibility == Visibility.BLIND) {
                    // The first card plays the draw animation; later cards play the discard-style
                    // animation.
                    if (player.IsHoldingCards()) {
                        player.animState = AnimationType.DISCARD;
                    }
                    else {
                        player.animState = AnimationType.DRAW_FIRST;
                    }
                    UpdateAnimation(index);
                    drawCardModels[index].texture = handCardTextures[Constants.BACK_INDEX];
                    showDraw[index] = true;
                    drawTimer[index].Reset();
                    drawTimer[index].Start();
                    for (int i = 0; i < handCards[index].Length; i++)
                    {
                        if (handCards[index][i].texture == null)
                        {
                            // A blind card shows its face on other players' avatars and its back
                            // on the local player's own avatar.
                            if (visibility == Visibility.BLIND && index != localIndex)
                            {
                                handCards[index][i].texture = handCardTextures[Card.CardIndex(newCard)];
                            }
                            else
                            {
                                handCards[index][i].texture = handCardTextures[Constants.BACK_INDEX];
                            }
                            // Only the first free hand slot is filled.
                            break;
                        }
                    }
                }
                else if (visibility == Visibility.UP)
                {
                    // A face-up card shows its face on the dealt-card model above the table.
                    drawCardModels[index].texture = handCardTextures[Card.CardIndex(newCard)];
                    showDraw[index] = true;
                    drawTimer[index].Reset();
                    drawTimer[index].Start();
                }

                player.AddCard(newCard, visibility);
                currentGame.CardDealt(player, newCard);
                // The receiving seat is done for this deal round.
                ready[index] = true;
            }

            //NULL player discards to avoid card count inconsistency
            else
            {
                // Drawing the card and discarding it keeps this peer's deck position in step with
                // the others.
                deck.Discard(newCard);
            }
        }

        /* NOTE: These public members
         * are wrappers for the network-callback
         * so that they can be called by external
         * classes separate from the input handling
         */
        public void Deal(Visibility visible)
        {
            // Deal, DealSpitable, DealCommunity, PickCard, Ante, Showdown, BurnCard and Bet are
            // called by the game object; each sets the substate and turn state that UpdateSubstate
            // then drives.
            currentState = Substate.DEAL_ALL;
            ResetReady();
            // handSize counts deal rounds and sets the cursor wrap limit in card selection.
            handSize++;
            // Dealing starts after the dealer, since UpdateDeal moves on before dealing.
            currentPlayer = dealer;
            currentVisible = visible;
            stateTimer.Reset();
            stateTimer.Start();
        }

        public void DealSpitable(Visibility visible, SpitCall newSpitCall)
        {
            // Like Deal, but the Spit game object's callback runs when a player triggers the deal.
            currentState = Substate.DEAL_SPIT;
            // Stored for the A button and the DEAL_ALL and SPIT packets.
            spitCallback = newSpitCall;
            ResetReady();
            handSize++;
            currentPlayer = dealer;
            currentVisible = visible;
            stateTimer.Reset();
            stateTimer.Start();
        }

        public void DealSpit()
        {
            // The host sends the community deal; a guest applies it locally without sending.
            if (session.SessionType == NetworkSessionType.Local || session.IsHost)
            {
                LocalDealCallback();
            }
            else
            {
                DealCallback();
            }
        }

        public void DealCommunity()
        {
            // Community cards are dealt by the host on the next substate step.
            currentState = Substate.DEAL_COMMUNITY;
            ResetReady();
            handSize++;
            currentPlayer = dealer;
            currentVisible = Visibility.COMMUNITY;
            stateTimer.Reset();
            stateTimer.Start();
        }

        public void PickCard(SelectionType type, int minCount, int maxCount)
        {
            //Starts card selection for player
            currentState = Substate.CARD_SELECTION;
            ResetReady();
            hasDiscarded = false;
            discardCount = 0;
            discardType = type;
            minDiscard = minCount;
            maxDiscard = maxCount;
            for (int i = 0; i < isDiscard.Length; i++)
            {
                isDiscard[i] = false;
            }
            
            //Skip uninvolved players
            currentPlayer = dealer;
            // The first chooser is the first in-hand seat after the dealer.
            IncrementPlayer();
            players[currentPlayer].PlayerTurnToDiscard(minDiscard, maxDiscard);
        }

        /// <summary>
        /// Collects antes from every seated player, or posts blinds from the two seats after the
        /// dealer. The host broadcasts the resulting main pot and advances the game.
        /// </summary>
        public void Ante(AnteType type)
        {
            //Anytes up or posts blinds
            currentState = Substate.ANTE;
            ResetReady();
            if (type == AnteType.ANTE)
            {
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null)
                    {
                        // A seat that cannot pay the ante sits out the hand.
                        if (players[i].Cash >= anteAmount)
                        {
                            pot.Ante(anteAmount);
                            players[i].Cash -= anteAmount;
                            players[i].inHand = true;
                            UpdateBankroll(players[i]);
                            UpdatePots();
                        }
                        else
                        {
                            players[i].inHand = false;
                        }
                    }
                }
            }
            else if (type == AnteType.BLINDS)
            {
                //Used for button selector
                hasBlinds = true;

                //Forces blind bets
                int validPlayers = 0;
                // Only stacks that cover the big blind are counted for blinds.
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null && players[i].Cash >= bbAmount)
                    {
                        validPlayers++;
                        players[i].inHand = true;
                    }
                }

                int sb = 0,
                    bb = 0;
                currentPlayer = dealer;
                // Heads-up the dealer posts the small blind; otherwise the blinds start one seat
                // after the dealer.
                if (validPlayers != 2) {
                    IncrementPlayer(); 
                }
                sb = currentPlayer;
                // Seats that cannot cover the big blind are skipped.
                while (players[sb].Cash < bbAmount)
                {
                    IncrementPlayer();
                    sb = currentPlayer;
                }

                IncrementPlayer();
                bb = currentPlayer;
                while (players[bb].Cash < bbAmount) {
                    IncrementPlayer();
                    bb = currentPlayer;
                }

                //Resets ready for post
                ResetReady();

                //Pots up players for small and big blind
                if (sb != bb)
                {
                    pot.Raise(players[sb], sbAmount);
                    players[sb].betAmount = sbAmount;
                }
                pot.Raise(players[bb], bbAmount);
                players[bb].betAmount = bbAmount;
                // The big blind counts as the first raise toward RAISE_LIMIT.
                pot.raiseCount = 1;

                //Checks for bb all in
                if (players[bb].Cash == 0)
                {
                    // A big blind that empties the stack makes the player all-in.
                    players[bb].allIn = true;
                }

                //Bankroll updates
                UpdateBankroll(players[sb]);
                UpdateBankroll(players[bb]);
                players[bb].inHand = true;

                //Sets displays for blinds
                if (sb < localIndex) {
                    sbButton.position = Layout.PLAYER_BLIND_POSITION[Constants.MAX_PLAYER_COUNT - localIndex + sb];
                }
                else {
                    sbButton.position = Layout.PLAYER_BLIND_POSITION[sb-localIndex];
                }
                if (bb < localIndex) {
                    bbButton.position = Layout.PLAYER_BLIND_POSITION[Constants.MAX_PLAYER_COUNT - localIndex + bb];
                }
                else {
                    bbButton.position = Layout.PLAYER_BLIND_POSITION[bb - localIndex];
                }
                UpdatePots();
            }
            
            //Host only
            if (session.SessionType != NetworkSessionType.Local && session.IsHost)
            {
                packetWriter.Write((byte)NetInfoType.ANTE);
                packetWriter.Write(pot.subpots[0].amount);
                localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }

            // Guests advance when the ANTE packet arrives instead.
            if (session.IsHost)
            {
                NextState();
            }
        }

        /// <summary>
        /// Splits the pot by the game's rules, counts a local win, and sets rank decals for every
        /// in-hand player. Split games show a small main rank plus a subhand decal for players who
        /// qualify for the second half.
        /// </summary>
        public void Showdown(ShowdownType winType)
        {
            //Implements hand rankings for showdown
            currentState = Substate.SHOWDOWN;
            // The pot marks winners and pays them; bankrolls are refreshed below.
            pot.SplitPot(winType, gameType);

            //Checks and updates local profile
            if (players[localIndex] != null && players[localIndex].inHand) {
                if (players[localIndex].wonHand || players[localIndex].wonSubhand) {
                    profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.WON);
                }
            }

            for (int i = 0; i < players.Length; i++) {
                if (players[i] != null) {
                    if (players[i].inHand) {
                        UpdateBankroll(players[i]);
                        switch (gameType) {
                            case GameType.CHICAGO:
                                // A Chicago subhand winner gets the small main rank and a subhand
                                // decal.
                                if (players[i].wonSubhand) {
                                    handRankModels[i].texture = asset.LoadSmallRank(players[i].hand.Ranking);
                                    subhandRankModels[i].texture = asset.LoadSubhandRank(HandRank.HIGHCARD);
                                }
                                else {
                                    handRankModels[i].texture = asset.LoadHandRank(players[i].hand.Ranking);
                                }
                                break;
                            case GameType.FIVE_HI_LO:
                                // A hi-lo low hand that is HIGHCARD and passes the low qualifier
                                // gets the low decal.
                                if (players[i].subHand.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(players[i].subHand.bestHand.ToArray(),Constants.FIVE_LO_QUALIFIER)) {
                                    handRankModels[i].texture = asset.LoadSmallRank(players[i].hand.Ranking);
                                    subhandRankModels[i].texture = asset.LoadSubhandRank(HandRank.TWOPAIR);
                                }
                                else {
                                    handRankModels[i].texture = asset.LoadHandRank(players[i].hand.Ranking);
                                }
                                break;
                            case GameType.MINI_PAI_GOW_POKER:
                                // Both pai gow variants always show both ranks.
                                handRankModels[i].texture = asset.LoadSmallRank(players[i].hand.Ranking);
                                subhandRankModels[i].texture = asset.LoadSubhandRank(players[i].subHand.Ranking);
                                break;
                            case GameType.OMAHA_HI_LO:
                                if (players[i].subHand.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(players[i].subHand.bestHand.ToArray(),Constants.SEVEN_LO_QUALIFIER)) {
                                    handRankModels[i].texture = asset.LoadSmallRank(players[i].hand.Ranking);
                                    subhandRankModels[i].texture = asset.LoadSubhandRank(HandRank.TWOPAIR);
                                }
                                else {
                                    handRankModels[i].texture = asset.LoadHandRank(players[i].hand.Ranking);
                                }
                                break;
                            case GameType.PAI_GOW_POKER:
                                handRankModels[i].texture = asset.LoadSmallRank(players[i].hand.Ranking);
                                subhandRankModels[i].texture = asset.LoadSubhandRank(players[i].subHand.Ranking);
                                break;
                            case GameType.SEVEN_HI_LO:
                                if (players[i].subHand.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(players[i].subHand.bestHand.ToArray(),Constants.SEVEN_LO_QUALIFIER)) {
                                    handRankModels[i].texture = asset.LoadSmallRank(players[i].hand.Ranking);
                                    subhandRankModels[i].texture = asset.LoadSubhandRank(HandRank.TWOPAIR);
                                }
                                else {
                                    handRankModels[i].texture = asset.LoadHandRank(players[i].hand.Ranking);
                                }
                                break;
                            case GameType.BADUGI:
                                // Badugi uses its own rank textures.
                                handRankModels[i].texture = asset.LoadBadugiRank(players[i].hand.Ranking);
                                break;
                            default:
                                handRankModels[i].texture = asset.LoadHandRank(players[i].hand.Ranking);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends a hand on every peer: prunes broke players, restores the game-select panels, resets
        /// animations and hand cards, and either ends the session for a local player who can no
        /// longer ante or, on the host, moves the dealer on, sends SYNC and lets the new dealer
        /// choose.
        /// </summary>
        public void HandOver()
        {
            //Kick players with insufficient bank
            PrunePlayers();

            //Defaults model textures, players, and pot
            for (int i = 0; i < Constants.GAME_CHOICES[(int)currentGameChoices].Length; i++) {
                if (gameType == Constants.GAME_CHOICES[(int)currentGameChoices][i]) {
                    currentSelection = i;
                    break;
                }
            }
            // The wild selection follows the wild of the last hand.
            currentWild = (int)wildType;

            currentState = Substate.GAME_SELECT;
            wildBorder.position = Layout.WILD_POSITION;
            wildText.position = Layout.WILD_POSITION;
            sevenText.position = Layout.WILD_POSITION;
            potModels[0].texture = potBorders[0];
            gameOver = false;

            //Players waiting reset
            if (players[localIndex].isWaiting) {
                if (gameType == GameType.BASEBALL) {
                    if (wildType == Wild.NO_WILDS) {
                        sevenOut = false;
                        sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    }
                    else {
                        sevenOut = true;
                        sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_OUT, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    }
                    wildText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[(int)wildType], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                }
                else {
                    wildText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.WILD[(int)wildType], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                    sevenOut = false;
                    sevenText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.BASEBALL_SAFE, true, Color.MintCream, Color.Black, new Vector2(0, -5));
                }
                gameText.texture = text.CreateTextOutline(Constants.GAME_FONT, 1024, 128, 6.0f, 0.95f, Text.GAME[(int)gameType], true, Color.MintCream, Color.Black, new Vector2(0, -5));
                gameRules.Texture = asset.LoadRuleString((int)gameType);
                pauseGame.Texture = asset.LoadGameString((int)gameType);
                players[localIndex].isWaiting = false;
            }
            
            for (int i = 0; i < players.Length; i++) {
                // All labels are blanked and dealt-card models hidden, including empty seats.
                actionModels[i].texture = actions[0];
                showDraw[i] = false;
                if (players[i] != null) {
                    players[i].animState = AnimationType.IDLE;
                    UpdateAnimation(i);
                    for (int j = 0; j < handCards[i].Length; j++) {
                        handCards[i][j].texture = null;
                    }
                }
            }

            // The local player busts when the stack falls below the ante: players faced this
            // session are taken off the stat, a bust is counted, the table is left and the
            // game-over screen pushed.
            if (players[localIndex].Cash < anteAmount) {
                actionModels[localIndex].texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 512, 128, 6.0f, 1f, "Game Over", true, Color.Red, Color.Black, Vector2.Zero);
                profile.ChangeProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.PLAYERS, -newFacedPlayers);
                profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.BUSTED);
                QuitGame();
                parent.Push(new GameoverState(parent));
            }
            else {
                // Progress is saved after every hand.
                profile.SaveProfile();
                if (session.IsHost) {

                    //Increment dealer
                    do {
                        dealer++;
                        if (dealer >= players.Length) {
                            dealer = 0;
                        }
                    } while (players[dealer] == null);

                    currentPlayer = dealer;
                    if (dealer < localIndex) {
                        dealerButton.position = Layout.PLAYER_BUTTON_POSITION[Constants.MAX_PLAYER_COUNT - localIndex + dealer];
                    }
                    else {
                        dealerButton.position = Layout.PLAYER_BUTTON_POSITION[dealer - localIndex];
                    }

                    //Synch handshake for new hand
                    if (session.SessionType != NetworkSessionType.Local) {
                        packetWriter.Write((byte)NetInfoType.SYNC);
                        packetWriter.Write(handCount);
                        packetWriter.Write((byte)players.Length);
                        for (int i = 0; i < players.Length; i++) {
                            if (players[i] != null) {
                                packetWriter.Write(true);
                                packetWriter.Write(players[i].ID);
                                packetWriter.Write(players[i].Cash);
                            }
                            else {
                                packetWriter.Write(false);
                            }
                        }
                        packetWriter.Write((byte)gameType);
                        packetWriter.Write((byte)wildType);
                        packetWriter.Write(players[dealer].ID);
                        localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                    }

                    //New dealer has opportunity to select game
                    players[dealer].PlayerTurnToSelect();
                }
            }
            // The new-player count starts again for the next hand.
            newFacedPlayers = 0;
        }

        /// <summary>
        /// Burns one card so every peer's deck stays in step, then advances.
        /// </summary>
        public void BurnCard()
        {
            //Burns card between each deal for card games
            currentState = Substate.BURN;
            deck.Discard(deck.GetNext());
            NextState();
        }

        /// <summary>
        /// Starts a betting round. If everyone is already ready (for example all-in), it moves on
        /// at once; otherwise it resets round bets (keeping posted blinds), picks the first bettor
        /// from newType, and tells that player or starts the AI delay.
        /// </summary>
        public void Bet(BetType newType, bool bringIn)
        {
            //Optional ready array switch for callbacks
            currentState = Substate.BET;
            ResetReady();
            // With nobody able to bet the round is skipped.
            if (AllPlayersReady())
            {
                NextState();
                return;
            }

            //Resets current bet in hand except for blinds
            int activePlayers = 0;
            for (int i = 0; i < players.Length; i++)
            {
                // Blinds keep their posted bets as part of the first round.
                if (players[i] != null && players[i].inHand && newType != BetType.BLIND_LEFT)
                {
                    players[i].betAmount = 0;
                }
            }

            //Determines start bet player index
            switch (newType)
            {
                // First to act after blinds is three seats past the dealer (small blind, big
                // blind, next); with dealer 0 and seats 0 to 3 in the hand, seat 3 opens. Heads-up
                // the dealer, who posted the small blind, opens.
                case BetType.BLIND_LEFT:
                    currentPlayer = dealer;
                    activePlayers = 0;
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null && players[i].Cash >= bbAmount) {
                            activePlayers++;
                        }
                    }
                    if (activePlayers != 2)
                    {
                        IncrementPlayer();
                        IncrementPlayer();
                        IncrementPlayer();
                    }
                    break;
                case BetType.DEALER_LEFT:
                    // Stud-style rounds start a new pot round with or without a bring-in.
                    pot.NewRound(bringIn, BetTable.BRING_IN[(int)currentStakes]);
                    currentPlayer = dealer;
                    IncrementPlayer();
                    break;
                case BetType.HIGH_HAND:
                    pot.NewRound(bringIn, BetTable.BRING_IN[(int)currentStakes]);
                    // The best visible hand opens.
                    currentPlayer = HighPlayer();
                    break;
                case BetType.LOW_HAND:
                    pot.NewRound(bringIn, BetTable.BRING_IN[(int)currentStakes]);
                    // The lowest visible hand opens, as for a bring-in.
                    currentPlayer = LowPlayer();
                    break;
                default:
                    break;
            }

            // AI seats bet after a delay; human seats are told at once.
            if (session.SessionType == NetworkSessionType.Local && currentPlayer != localIndex)
            {
                aiTimer.Start();
            }
            else
            {
                players[currentPlayer].PlayerTurnToBet();
            }
            // The amount panel starts at the current bet.
            betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(pot.currentBet) + " ", true, Color.White, Color.Black, Vector2.Zero);
            if (currentPlayer == localIndex)
            {
                UpdatePad();
            }
        }

        /// <summary>
        /// Returns the seat with the best face-up cards, scanning from the seat after the dealer
        /// round to the dealer. Only a strictly better hand replaces the current best, so ties go
        /// to the earliest seat in that order; with no in-hand player it returns 0. Razz ranks the
        /// upcards as an ace-to-five low hand.
        /// </summary>
        public int HighPlayer()
        {
            //Player with highest hand starting from dealer
            int retIndex = 0;
            bool allNull = true;
            BaseHand highestHand = null;
            for (int i = dealer + 1; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    BaseHand currentHand;
                    if (gameType != GameType.RAZZ)
                    {
                        currentHand = new FiveCardHand(players[i].ID);
                    }
                    else
                    {
                        currentHand = new AceFiveLoHand(players[i].ID);
                    }
                    
                    // Only face-up cards count, since every peer can see them.
                    for (int j = 0; j < players[i].cards.Count; j++)
                    {
                        if (players[i].cards[j].visibility == Visibility.UP)
                        {
                            currentHand.AddCard(players[i].cards[j]);
                        }
                    }
                    // Wild cards count in the upcard ranking.
                    currentHand.SetWilds(players[i].wilds.ToArray());
                    currentHand.RankHand();
                    // CompareTo returning 1 means the new hand beats the best so far.
                    if (allNull || currentHand.CompareTo(highestHand) == 1)
                    {
                        highestHand = currentHand;
                        retIndex = i;
                        allNull = false;
                    }
                }
            }

            //Add players before dealer for dealer index else condition
            for (int i = 0; i <= dealer; i++)
            {
                // The second pass covers the seats from 0 up to and including the dealer.
                if (players[i] != null && players[i].inHand)
                {
                    BaseHand currentHand;
                    if (gameType != GameType.RAZZ)
                    {
                        currentHand = new FiveCardHand(players[i].ID);
                    }
                    else
                    {
                        currentHand = new AceFiveLoHand(players[i].ID);
                    }
                    for (int j = 0; j < players[i].cards.Count; j++)
                    {
                        if (players[i].cards[j].visibility == Visibility.UP)
                        {
                            currentHand.AddCard(players[i].cards[j]);
                        }
                    }
                    currentHand.SetWilds(players[i].wilds.ToArray());
                    currentHand.RankHand();
                    if (allNull || currentHand.CompareTo(highestHand) == 1)
                    {
                        highestHand = currentHand;
                        retIndex = i;
                        allNull = false;
                    }
                }
            }
            return retIndex;
        }

        /// <summary>
        /// Same scan as HighPlayer but keeps the hand that compares lowest (CompareTo returns -1),
        /// with ties going to the earliest seat after the dealer.
        /// </summary>
        public int LowPlayer()
        {
            //Player with lowest full hand starting from dealer
            int retIndex = 0;
            bool allNull = true;
            BaseHand lowestHand = null;
            for (int i = dealer + 1; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    BaseHand currentHand;
                    if (gameType != GameType.RAZZ)
                    {
                        currentHand = new FiveCardHand(players[i].ID);
                    }
                    else
                    {
                        currentHand = new AceFiveLoHand(players[i].ID);
                    }
                    for (int j = 0; j < players[i].cards.Count; j++)
                    {
                        if (players[i].cards[j].visibility == Visibility.UP)
                        {
                            currentHand.AddCard(players[i].cards[j]);
                        }
                    }
                    currentHand.SetWilds(players[i].wilds.ToArray());
                    currentHand.RankHand();
                    // Only a strictly lower hand replaces the current lowest.
                    if (allNull || currentHand.CompareTo(lowestHand) == -1)
                    {
                        lowestHand = currentHand;
                        retIndex = i;
                        allNull = false;
                    }
                }
            }

            //Add players before dealer for dealer index else condition
            for (int i = 0; i <= dealer; i++)
            {
                // The second pass covers the seats from 0 up to and including the dealer.
                if (players[i] != null && players[i].inHand)
                {
                    BaseHand currentHand;
                    if (gameType != GameType.RAZZ)
                    {
                        currentHand = new FiveCardHand(players[i].ID);
                    }
                    else
                    {
                        currentHand = new AceFiveLoHand(players[i].ID);
                    }
                    for (int j = 0; j < players[i].cards.Count; j++)
                    {
                        if (players[i].cards[j].visibility == Visibility.UP)
                        {
                            currentHand.AddCard(players[i].cards[j]);
                        }
                    }
                    currentHand.SetWilds(players[i].wilds.ToArray());
                    currentHand.RankHand();
                    if (allNull || currentHand.CompareTo(lowestHand) == -1)
                    {
                        lowestHand = currentHand;
                        retIndex = i;
                        allNull = false;
                    }
                }
            }
            return retIndex;
        }

        /// <summary>
        /// Takes a player out of the hand, keeping their cards. If this leaves one player in, that
        /// player wins the whole pot without showing; if none remain, the pot is awarded with no
        /// winner. Once the pot has been awarded it does nothing more.
        /// </summary>
        public void PlayerOut(Player player)
        {
            //Removes pot btu persists cards in player hand
            player.inHand = false;
            if (pot != null)
            {
                // After the pot is awarded no fold is taken into it.
                if (!pot.awarded)
                {
                    pot.Fold(player);
                }
                else
                {
                    return;
                }
            }

            //Ends game if all players are out
            switch (RemainingPlayers())
            {
                //No winner
                case 0:
                    // No player left: the hand ends at showdown with no winner.
                    currentState = Substate.SHOWDOWN;
                    gameOver = true;
                    if (pot != null)
                    {
                        pot.AwardPot(null);
                    }
                    break;
                //One winner
                case 1:
                    // A player who wins because everyone else folded keeps their cards hidden.
                    hideHand = true;
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null && players[i].inHand)
                        {
                           players[i].wonHand = true;
                            currentState = Substate.SHOWDOWN;
                            gameOver = true;
                            if (pot != null)
                            {
                                pot.AwardPot(players[i]);
                                if (i == localIndex) {
                                    profile.IncrementProfileStat(session.SessionType == NetworkSessionType.Local, currentCurrency, currentStakes, StatType.WON);
                                }
                            }
                            UpdateBankroll(players[i]);
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Counts seated players still in the hand.
        /// </summary>
        public int RemainingPlayers()
        {
            //Determine number of players in hand
            int returnCount = 0;
            for(int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    returnCount++;
                }
            }
            return returnCount;
        }

        //Accessors/helpers
        public int IndexByID(byte ID)
        {
            // Returns -1 when no seat has the ID; callers such as the AVATAR handler check for it.
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].ID == ID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns null when no seat has the ID.
        /// </summary>
        public Player PlayerByID(byte ID)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].ID == ID)
                {
                    return players[i];
                }
            }
            return null;
        }

        //Dealextra method for current game/player card until finished
        public void DealExtra(Player player)
        {
            // Deals one face-down card to the given player; a null player burns the card instead.
            DealCallback(player, Visibility.DOWN);
        }

        /// <summary>
        /// Passes the wild cards to every seated player's hands.
        /// </summary>
        public void SetWilds(params Card[] newWilds)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null)
                {
                    players[i].SetWilds(newWilds);
                }
            }
        }

        public string CashToString(long cash)
        {
            // The leading space pads the text inside the panel.
            return " " + BetTable.CashToString(cash, (int)currentCurrency, (int)currentStakes);
        }

        #region Model modifiers
        /// <summary>
        /// Rewrites the amount text for each existing subpot and clears the remaining panels.
        /// </summary>
        public void UpdatePots()
        {
            //Updates pot texutre with current accumulator
            for (int i = 0; i < pot.subpots.Count && i < potAmount.Length; i++)
            {
                potAmount[i].texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, CashToString(pot.subpots[i].amount) + " ", true, Color.White, Color.Black, Vector2.Zero);
            }
            // Slots past the last subpot get no texture, so stale amounts disappear.
            for (int i = pot.subpots.Count; i < Constants.MAX_PLAYER_COUNT - 1; potAmount[i++].texture = null);
        }

        /// <summary>
        /// Rebuilds the bankroll panel from the player's cash.
        /// </summary>
        public void UpdateBankroll(Player player)
        {
            //Updates player bankroll with current amount
            player.bankrollModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, Constants.BANKROLL_FONT_SIZE, CashToString(player.Cash), false, Color.White, Color.Black, Vector2.Zero);
        }

        /// <summary>
        /// Rebuilds the gamertag panel.
        /// </summary>
        public void UpdateGamertag(Player player)
        {
            //Updates player gamertag display
            player.gamertagModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, Constants.BANKROLL_FONT_SIZE," " + player.gamertag, false, Color.White, Color.Black, Vector2.Zero);
        }

        /// <summary>
        /// Chooses the four pad actions for the local player's turn: bet or bring-in when a
        /// bring-in is due, bet or check when nothing has been bet, no raise at the raise cap, only
        /// all-in when the stack cannot cover the call, all-in hidden outside no limit, and no fold
        /// for the last player in.
        /// </summary>
        public void UpdatePad()
        {
            //Updates/sets bet options 
            Pad.Action raise = Pad.Action.RAISE,
                      fold = Pad.Action.FOLD,
                      allIn = Pad.Action.ALL_IN,
                      call = Pad.Action.CALL;
            Pad.Direction dir = Pad.Direction.RIGHT;
            if (pot.mustBringIn)
            {
                raise = Pad.Action.BET;
                fold = Pad.Action.NONE;
                allIn = Pad.Action.NONE;
                call = Pad.Action.BRING_IN;
            }
            else if (pot.currentBet == 0)
            {
                raise = Pad.Action.BET;
                call = Pad.Action.CHECK;
            }
            else if ((currentLimit == NSLimitType.LIMIT || currentLimit == NSLimitType.SPREAD_LIMIT) && pot.raiseCount >= Constants.RAISE_LIMIT)
            {
                raise = Pad.Action.NONE;
            }
            // When the stack cannot cover the call, all-in is the only choice and the pad points
            // left at it.
            if (players[currentPlayer].Cash <= pot.currentBet - players[currentPlayer].betAmount)
            {
                raise = Pad.Action.NONE;
                allIn = Pad.Action.ALL_IN;
                call = Pad.Action.NONE;
                dir = Pad.Direction.LEFT;
            }
            else if (currentLimit != NSLimitType.NO_LIMIT)
            {
                allIn = Pad.Action.NONE;
            }
            // The last player in the hand cannot fold.
            if (RemainingPlayers() == 1)
            {
                fold = Pad.Action.NONE;
            }
            pad.SetActions(raise, fold, allIn, call);
            pad.Selected = dir;
        }

        /// <summary>
        /// Clamps betMultiplier to the limit rules and the player's stack and redraws the amount.
        /// Pot limit caps the raise at pot plus call: with a pot of 100, a current bet of 20,
        /// BetAmount 10 and multiplier 15, it becomes 12 and shows 120. A stack of 95 facing 20 at
        /// multiplier 12 drops to 8 and shows 75.
        /// </summary>
        public void UpdateBetModel()
        {
            //Updates pot bet based on current limit settings
            switch (currentLimit)
            {
                case NSLimitType.POT_LIMIT:
                    if (BetAmount * betMultiplier - players[currentPlayer].betAmount + pot.currentBet > pot.Amount() + pot.currentBet - players[currentPlayer].betAmount)
                    {
                        // Adding 0.5 before the cast rounds the multiplier to the nearest unit.
                        betMultiplier = (long)((float)(pot.Amount() + (pot.currentBet - players[currentPlayer].betAmount)) / (float)BetAmount + 0.5f);
                        betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(pot.Amount() + (pot.currentBet - players[currentPlayer].betAmount)) + " ", true, Color.White, Color.Black, Vector2.Zero);
                    }
                    else
                    {
                        betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(BetAmount * betMultiplier) + " ", true, Color.White, Color.Black, Vector2.Zero);
                    }
                    break;
                case NSLimitType.SPREAD_LIMIT:
                    if (betMultiplier > BetTable.SPREAD_MULTIPLIER) {
                        // Spread limit allows at most SPREAD_MULTIPLIER bets.
                        betMultiplier = BetTable.SPREAD_MULTIPLIER;
                    }
                    betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(BetAmount * betMultiplier) + " ", true, Color.White, Color.Black, Vector2.Zero);
                    break;
                default:
                    betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(BetAmount * betMultiplier) + " ", true, Color.White, Color.Black, Vector2.Zero);
                    break;
            }

            //All-in if bet greater than player bank
            if (players[currentPlayer].Cash < pot.currentBet + BetAmount * betMultiplier - players[currentPlayer].betAmount)
            {
                // A raise larger than the stack becomes the stack minus the call, rounded to whole
                // units.
                betMultiplier = (long)((float)(players[currentPlayer].Cash + players[currentPlayer].betAmount - pot.currentBet) / (float)BetAmount + 0.5f);
                betModel.texture = text.CreateTextOutline(Constants.BANKROLL_FONT, 768, 128, 6.0f, 1f, CashToString(players[currentPlayer].Cash + players[currentPlayer].betAmount - pot.currentBet) + " ", true, Color.White, Color.Black, Vector2.Zero);
            }
        }

        /// <summary>
        /// Tells the acting seat to bet once the AI delay has passed.
        /// </summary>
        public void UpdateAIBet()
        {
            players[currentPlayer].PlayerTurnToBet();
        }
        #endregion

        /// <summary>
        /// Loads the clip for the seat's animState and restarts its timer; only non-idle clips
        /// start the timer and play once, idle clips loop.
        /// </summary>
        public void UpdateAnimation(int index) {
            Animation.AnimationData animation = asset.LoadAnimation(players[index].animState);
            avatarPlayer[index] = new Animation.AnimationPlayer(animation.Name, animation.Length, animation.Keyframes);
            avatarTimer[index].Reset();
            if (players[index].animState != AnimationType.IDLE && players[index].animState != AnimationType.IDLE_CARDS) {
                avatarTimer[index].Start();
                avatarLoop[index] = false;
            }
            else {
                avatarLoop[index] = true;
            }
        }

        /// <summary>
        /// During betting and card selection only the acting seat and the seats just below and
        /// above its index are drawn, for the close-up camera; in every other substate all seats
        /// are drawn.
        /// </summary>
        public bool PlayerIsVisible(int index) {
            bool showPlayer = false;
            if (currentState == Substate.BET || currentState == Substate.CARD_SELECTION) {
                if (index == currentPlayer) {
                    showPlayer = true;
                }
                if (index == currentPlayer - 1) {
                    showPlayer = true;
                }
                if (index == currentPlayer + 1) {
                    showPlayer = true;
                }
            }
            else {
                showPlayer = true;
            }
            return showPlayer;
        }

        /* NOTE: This updates last transparency
         * increment for pause menu
         */
        private void UpdateGlow()
        {
            // Menu glow ramps up to MENU_GLOW_RESET and then flips direction. Card glow fades in
            // up to WILD_GLOW_WAIT and holds at full colour until WILD_GLOW_RESET, then fades out;
            // the fade-out flips back to fading in once it passes WILD_GLOW_WAIT.
            glowAmount += Constants.MENU_GLOW_INCREMENT;
            if (glowAmount > Constants.MENU_GLOW_RESET)
            {
                glowAmount = 0.0f;
                glowIn = !glowIn;
            }

            // Card glow advances by WILD_GLOW_INCREMENT each frame.
            glowAmountCard += Constants.WILD_GLOW_INCREMENT;
            if (glowAmountCard > Constants.WILD_GLOW_RESET)
            {
                glowAmountCard = 0.0f;
                glowInCard = !glowInCard;
                // A new fade starts with no hold.
                glowWaitCard = false;
            }
            else if (glowAmountCard > Constants.WILD_GLOW_WAIT)
            {
                if (glowInCard)
                {
                    // Fading in and past the wait point: hold at full colour.
                    glowWaitCard = true;
                }
                else
                {
                    // Fading out and past the wait point: start fading in again.
                    glowAmountCard = 0.0f;
                    glowInCard = !glowInCard;
                }
            }
        }
        #endregion
    }
}
