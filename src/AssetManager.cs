/*
 * Loads the game's models, textures, card and rank images, animations and prerendered text
 * textures, keeps them in arrays, and hands them out by integer ID or as whole arrays. Initialize
 * first fetches the text service, then PreLoad creates every array, loads the few start-screen
 * assets on the calling thread and starts five threads; each thread fills its own arrays or slots
 * and raises its own flag as its last step. LoadIncremental waits until all five flags are up,
 * renders the text strings on the calling thread, and sets the flag that IsLoaded reports only on
 * a later call. The accessors read the arrays directly, so a slot can still be null while its
 * thread is running.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PokerNight
{
    /* ASSET MANAGER CLASS - A GAME COMPONENT DEDICATED TO LOADING AND STORING ASSETS
     * -- DOES NOT DO ANY ACTUAL RENDERING OR PROGRAM LOGIC
     * -- SERVES PRIMARILY AS A MEMORY REPOSITORY FOR OTHER COMPONENTS TO ACCESS
     * -- CONTENT LOADING IS PERFORMED IN SEPARATE BACKGROUND THREADS
     * -- SUBCOMPONENTS MUST AQUIRE A REFERENCE OF THIS COMPONENT USING XNA SERVICES MANAGER
     * -- METHODS FOR ACCESSING INDIVIDUAL ASSETS CANNOT GARUNTEE THAT ASSETS ARE LOADED    
     */
    public class AssetManager : GameComponent, IAssetInterface
    {
        // 3D Model assetIDs
        public const int MODEL_CARD_SMALL           = 0;
        public const int MODEL_CARD_LARGE           = 1;
        public const int MODEL_GUI_ITEM             = 2;
        public const int MODEL_SUBHAND_RANK         = 3;
        public const int MODEL_SELECTION            = 4;
        public const int MODEL_GAME                 = 5;
        public const int MODEL_ROOM_SHADOW          = 6;
        public const int MODEL_BUTTON               = 7;
        public const int MODEL_MENU                 = 8;
        public const int MODEL_TITLE                = 9;
        public const int MODEL_RULES                = 10;
        public const int MODEL_TABLE                = 11;
        public const int MODEL_CHAIR                = 12;
        public const int MODEL_ROOM                 = 13;
        public const int MODEL_BORDER               = 14;
        public const int MODEL_POT                  = 15;
        public const int MODEL_HAND_RANK            = 16;
        public const int MODEL_PAD_UP               = 17;
        public const int MODEL_PAD_DOWN             = 18;
        public const int MODEL_PAD_LEFT             = 19;
        public const int MODEL_PAD_RIGHT            = 20;
        public const int MODEL_PAD_TEXT             = 21;
        public const int MODEL_CONTROLLER_BUTTON    = 22;
        public const int MODEL_SKY_BACKGROUND       = 23;
        public const int MODEL_MENU_BUTTON          = 24;
        public const int MODEL_LOAD_CHIP            = 25;

        // 2D Texture assetIDs
        public const int TEXTURE_GAME_BORDER        = 0;
        public const int TEXTURE_LOGO               = 1;
        public const int TEXTURE_PADLOCK            = 2;
        public const int TEXTURE_SELECTION          = 3;
        public const int TEXTURE_SKY_BACKGROUND     = 4;
        public const int TEXTURE_DEALER_BUTTON      = 5;
        public const int TEXTURE_SMALL_BUTTON       = 6;
        public const int TEXTURE_BIG_BUTTON         = 7;
        public const int TEXTURE_POT_DOLLAR_BUTTON  = 8;
        public const int TEXTURE_POT_EURO_BUTTON    = 9;
        public const int TEXTURE_POT_POUND_BUTTON   = 10;
        public const int TEXTURE_POT_YEN_BUTTON     = 11;
        public const int TEXTURE_SUBPOT_1_BUTTON    = 12;
        public const int TEXTURE_SUBPOT_2_BUTTON    = 13;
        public const int TEXTURE_SUBPOT_3_BUTTON    = 14;
        public const int TEXTURE_SUBPOT_4_BUTTON    = 15;
        public const int TEXTURE_SUBPOT_5_BUTTON    = 16;
        public const int TEXTURE_MENU_SELECTED      = 17;
        public const int TEXTURE_MENU_UNSELECTED    = 18;
        public const int TEXTURE_TITLE              = 19;
        public const int TEXTURE_ROOM_SHADOW        = 20;
        public const int TEXTURE_RULES_BORDER       = 21;
        public const int TEXTURE_PAD_UP             = 22;
        public const int TEXTURE_PAD_DOWN           = 23;
        public const int TEXTURE_PAD_LEFT           = 24;
        public const int TEXTURE_PAD_RIGHT          = 25;
        public const int TEXTURE_BUTTON_B           = 26;
        public const int TEXTURE_BUTTON_A           = 27;
        public const int TEXTURE_BUTTON_Y           = 28;
        public const int TEXTURE_BUTTON_UP_DOWN     = 29;
        public const int TEXTURE_BUTTON_LEFT_RIGHT  = 30;
        public const int TEXTURE_STAR_BACKGROUND    = 31;

        // Program text
        private ITextInterface text;

        // Pre-Loaded standard effect
        private Effect menuShader;

        // 3D Models
        private Model[] models;
        /// <summary>
        /// Twenty-five chip models from chip-1 to chip-25, filled by BackgroundLoadModels and
        /// handed out whole by LoadChipset; the start-screen chip is held in models under
        /// MODEL_LOAD_CHIP instead.
        /// </summary>
        private Model[] chipModels;

        // 2D Textures
        private Texture2D[] textures;

        // 52 cards + 1 joker + 1 back + 1 wild
        private Texture2D[] cardsSmall;
        /// <summary>
        /// Uses the same slot layout as cardsSmall and is filled in the same loop pass, so one card
        /// index selects the matching image in either size.
        /// </summary>
        private Texture2D[] cardsLarge;

        // 12 Border textures and 6 pot border textures
        private Texture2D[] borders;
        /// <summary>
        /// borders holds border-0 to border-11 and potBorders holds pot-border-0 to pot-border-5,
        /// each slot matching its file number.
        /// </summary>
        private Texture2D[] potBorders;

        // 11 hand rank textures
        private Texture2D[] handRank;
        /// <summary>
        /// Same order as handRank, so one HandRank value selects matching large and small images.
        /// </summary>
        private Texture2D[] smallRank;
        /// <summary>
        /// Only three slots, so only HandRank values that cast to 0, 1 or 2 can be passed to
        /// LoadSubhandRank.
        /// </summary>
        private Texture2D[] subhandRank;
        /// <summary>
        /// Four slots, so LoadBadugiRank accepts only HandRank values that cast to 0 to 3.
        /// </summary>
        private Texture2D[] badugiRank;

        // Animations
        private Animation.AnimationData[] animations;

        // Thread info
        private bool loaded = false;
        /// <summary>
        /// Each of these five flags is set by exactly one loader thread after its last assignment
        /// and read by LoadIncremental; no code here ever clears them.
        /// </summary>
        private bool otherLoaded = false;
        private bool ranksLoaded = false;
        private bool texturesLoaded = false;
        private bool modelsLoaded = false;
        private bool cardsLoaded = false;
        /// <summary>
        /// Unlike the five flags above, this one is set on the thread that calls LoadIncremental,
        /// at the end of BackgroundLoadStrings.
        /// </summary>
        private bool stringsLoaded = false;

        // Rules Strings
        private Texture2D[] ruleStrings;

        // Hand Strings
        private Texture2D[] handStrings;

        // Basics Strings
        private Texture2D[] basicStrings;

        // Room Description
        private Texture2D[] gameStrings;

        /* CONSTRUCTOR
        /  
        /  Asset manager does not hold a reference to the top level
        /  program; only the components that are passed down by the program
        */
        public AssetManager(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
        }

        /* INITIALIZE ASSET MANAGER 
         * -- LOADS ALL IMPORTANT ASSETS INTO MEMORY
        */
        public override void Initialize()
        {
            // Get the text interface
            text = (ITextInterface)Game.Services.GetService(typeof(ITextInterface));

            // Pre Load basic assets
            PreLoad();

            // Load the remaining assets from the start
            LoadIncremental();

            // At this point only the assets PreLoad loads directly are in place; unless all five
            // threads have already finished, the LoadIncremental call above changes nothing, so
            // loading is completed by later calls to LoadIncremental.
            base.Initialize();
        }

        /* PRE LOAD BASIC ASSETS
        /  
        /  Loads necessary assets quickly and starts off the background
        /  thread loading function over incremental repeated function calls
        */
        public void PreLoad()
        {
            // Create asset arrays
            models = new Model[26];
            // Array sizes match the ID ranges: 26 model slots for IDs 0 to 25 and 32 texture slots
            // for IDs 0 to 31. Every slot starts as null until a load assigns it, which is what
            // the accessors return for an asset that is not loaded yet.
            chipModels = new Model[25];
            textures = new Texture2D[32];
            borders = new Texture2D[12];
            potBorders = new Texture2D[6];
            cardsSmall = new Texture2D[55];
            cardsLarge = new Texture2D[55];
            handRank = new Texture2D[11];
            smallRank = new Texture2D[11];
            subhandRank = new Texture2D[3];
            badugiRank = new Texture2D[4];
            animations = new Animation.AnimationData[7];

            // Load initial models for starting screen
            models[MODEL_LOAD_CHIP] = Game.Content.Load<Model>("Models\\Chips\\chip-start");
            // These start-screen assets are loaded synchronously, so they can be used as soon as
            // Initialize returns and do not depend on any thread.
            models[MODEL_SKY_BACKGROUND] = Game.Content.Load<Model>("Models\\GUI\\skyBackground");
            models[MODEL_MENU] = Game.Content.Load<Model>("Models\\GUI\\menu");

            textures[TEXTURE_STAR_BACKGROUND] = Game.Content.Load<Texture2D>("Textures\\GUI\\star-background");
            menuShader = Game.Content.Load<Effect>("Shaders\\MenuEffect");

            // Start up background threads
            Thread textureThread = new Thread(new ThreadStart(BackgroundLoadTextures));
            // The threads start only after every array exists, because each one writes straight
            // into the arrays created above. The Thread objects are not kept, so completion can
            // only be seen through the flags.
            textureThread.Start();

            Thread modelThread = new Thread(new ThreadStart(BackgroundLoadModels));
            modelThread.Start();

            Thread cardThread = new Thread(new ThreadStart(BackgroundLoadCards));
            cardThread.Start();

            Thread otherThread = new Thread(new ThreadStart(BackgroundLoadOther));
            otherThread.Start();

            // Five threads run concurrently; the models and textures arrays are shared with
            // PreLoad, but the threads write only slots that PreLoad leaves empty.
            Thread ranksThread = new Thread(new ThreadStart(BackgroundLoadRanks));
            ranksThread.Start();
        }

        /* LOAD 3D MODELS
         * -- LOADS MODELS ONE AT A TIME
         * -- SETS FLAG WHEN COMPLETE
         */
        public void BackgroundLoadModels()
        {
            // Load all game models
            models[MODEL_TABLE] = Game.Content.Load<Model>("Models\\table");
            // Together with the three models PreLoad loads, these assignments fill every model ID
            // from 0 to 25.
            models[MODEL_CARD_SMALL] = Game.Content.Load<Model>("Models\\cardSmallModel");
            models[MODEL_CARD_LARGE] = Game.Content.Load<Model>("Models\\cardLargeModel");
            models[MODEL_GUI_ITEM] = Game.Content.Load<Model>("Models\\GUI\\guiItemModel");
            models[MODEL_SUBHAND_RANK] = Game.Content.Load<Model>("Models\\GUI\\subhandRankModel");
            models[MODEL_SELECTION] = Game.Content.Load<Model>("Models\\GUI\\selection");
            models[MODEL_GAME] = Game.Content.Load<Model>("Models\\GUI\\gameModel");
            models[MODEL_BUTTON] = Game.Content.Load<Model>("Models\\GUI\\button");
            models[MODEL_TITLE] = Game.Content.Load<Model>("Models\\GUI\\title");
            models[MODEL_RULES] = Game.Content.Load<Model>("Models\\GUI\\rules");
            models[MODEL_CHAIR] = Game.Content.Load<Model>("Models\\chairs");
            models[MODEL_ROOM] = Game.Content.Load<Model>("Models\\room");
            models[MODEL_ROOM_SHADOW] = Game.Content.Load<Model>("Models\\roomShadow");
            models[MODEL_BORDER] = Game.Content.Load<Model>("Models\\GUI\\borderModel");
            models[MODEL_POT] = Game.Content.Load<Model>("Models\\GUI\\potModel");
            models[MODEL_HAND_RANK] = Game.Content.Load<Model>("Models\\GUI\\handRankModel");
            models[MODEL_PAD_UP] = Game.Content.Load<Model>("Models\\GUI\\padUp");
            models[MODEL_PAD_DOWN] = Game.Content.Load<Model>("Models\\GUI\\padDown");
            models[MODEL_PAD_LEFT] = Game.Content.Load<Model>("Models\\GUI\\padLeft");
            models[MODEL_PAD_RIGHT] = Game.Content.Load<Model>("Models\\GUI\\padRight");
            models[MODEL_PAD_TEXT] = Game.Content.Load<Model>("Models\\GUI\\padText");
            models[MODEL_CONTROLLER_BUTTON] = Game.Content.Load<Model>("Models\\GUI\\controllerButton");
            models[MODEL_MENU_BUTTON] = Game.Content.Load<Model>("Models\\GUI\\menuButton");

            // Chip files are numbered from 1, so slot i loads chip-(i+1): slot 0 gets chip-1 and
            // slot 24 gets chip-25.
            for (int i = 0; i < chipModels.Length; i++)
            {
                chipModels[i] = Game.Content.Load<Model>("Models\\Chips\\chip-" + (i + 1));
            }

            // Raised only after every model and chip assignment above has run, so LoadIncremental
            // cannot move on before this thread has finished its work.
            modelsLoaded = true;
        }

        /* LOAD 2D TEXTURES
         * -- LOADS TEXTURES ONE AT A TIME
         * -- SETS FLAG WHEN COMPLETE
         */
        public void BackgroundLoadTextures()
        {
            // Load all game textures
            textures[TEXTURE_SELECTION] = Game.Content.Load<Texture2D>("Textures\\GUI\\selection");
            // Together with the star background from PreLoad, the assignments in this method fill
            // all 32 texture IDs.
            textures[TEXTURE_DEALER_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\dealer-button");
            textures[TEXTURE_SMALL_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\small-button");
            textures[TEXTURE_BIG_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\big-button");
            textures[TEXTURE_POT_DOLLAR_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\potMD-button");
            textures[TEXTURE_POT_EURO_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\potME-button");
            textures[TEXTURE_POT_POUND_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\potMP-button");
            textures[TEXTURE_POT_YEN_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\potMY-button");
            textures[TEXTURE_SUBPOT_1_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\pot1-button");
            textures[TEXTURE_SUBPOT_2_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\pot2-button");
            textures[TEXTURE_SUBPOT_3_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\pot3-button");
            textures[TEXTURE_SUBPOT_4_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\pot4-button");
            textures[TEXTURE_SUBPOT_5_BUTTON] = Game.Content.Load<Texture2D>("Textures\\GUI\\pot5-button");
            textures[TEXTURE_MENU_SELECTED] = Game.Content.Load<Texture2D>("Textures\\GUI\\menu-selected");
            textures[TEXTURE_MENU_UNSELECTED] = Game.Content.Load<Texture2D>("Textures\\GUI\\menu-unselected");
            textures[TEXTURE_TITLE] = Game.Content.Load<Texture2D>("Textures\\GUI\\title");
            textures[TEXTURE_LOGO] = Game.Content.Load<Texture2D>("Textures\\GUI\\logo");
            textures[TEXTURE_GAME_BORDER] = Game.Content.Load<Texture2D>("Textures\\GUI\\border-game");
            textures[TEXTURE_PAD_UP] = Game.Content.Load<Texture2D>("Textures\\GUI\\pad-up");
            textures[TEXTURE_PAD_DOWN] = Game.Content.Load<Texture2D>("Textures\\GUI\\pad-down");
            textures[TEXTURE_PAD_LEFT] = Game.Content.Load<Texture2D>("Textures\\GUI\\pad-left");
            textures[TEXTURE_PAD_RIGHT] = Game.Content.Load<Texture2D>("Textures\\GUI\\pad-right");
            textures[TEXTURE_BUTTON_B] = Game.Content.Load<Texture2D>("Textures\\Controller\\b-button");
            textures[TEXTURE_BUTTON_A] = Game.Content.Load<Texture2D>("Textures\\Controller\\a-button");
            textures[TEXTURE_BUTTON_Y] = Game.Content.Load<Texture2D>("Textures\\Controller\\y-button");
            textures[TEXTURE_BUTTON_UP_DOWN] = Game.Content.Load<Texture2D>("Textures\\Controller\\updown-button");
            textures[TEXTURE_BUTTON_LEFT_RIGHT] = Game.Content.Load<Texture2D>("Textures\\Controller\\leftright-button");
            textures[TEXTURE_SKY_BACKGROUND] = Game.Content.Load<Texture2D>("Textures\\GUI\\sky-background");
            textures[TEXTURE_RULES_BORDER] = Game.Content.Load<Texture2D>("Textures\\GUI\\rules-border");
            textures[TEXTURE_ROOM_SHADOW] = Game.Content.Load<Texture2D>("Textures\\room-shadow");
            textures[TEXTURE_PADLOCK] = Game.Content.Load<Texture2D>("Textures\\GUI\\padlock");

            // Border file names are zero-based, unlike the chip models: slot i loads border-i, so
            // slot 11 loads border-11.
            for (int i = 0; i < borders.Length; i++)
            {
                borders[i] = Game.Content.Load<Texture2D>("Textures\\Borders\\border-" + i);
            }

            for (int i = 0; i < potBorders.Length; i++)
            {
                // Pot borders follow the same scheme: slot 5 loads pot-border-5.
                potBorders[i] = Game.Content.Load<Texture2D>("Textures\\Borders\\pot-border-" + i);
            }

            // Set only after both border loops have finished, so this flag also covers the borders
            // and potBorders arrays.
            texturesLoaded = true;
        }

        /* LOAD CARD TEXTURES
         * -- WILL FILL THE ARRAY WITH 52 CARD TEXTURES
         * -- SETS FLAG WHEN COMPLETE
         */
        public void BackgroundLoadCards()
        {
            // Each pass loads one suit's 13 ranks in both sizes. A card's slot is the suit index
            // times 13 plus its rank offset, where 2 has offset 0 and A has offset 12. For
            // example, Q with suit letter c (index 2, offset 10) lands in slot 36, and A with s
            // lands in slot 51, so the loop fills slots 0 to 51.
            for (int i = 0; i < 4; i++)
            {
                int pip = i;
                char pipChar;

                // The letter chosen here sets both the file-name suffix and the block of 13 slots:
                // h fills 0 to 12, d fills 13 to 25, c fills 26 to 38 and s fills 39 to 51.
                switch (i)
                {
                    case 0:
                        pipChar = 'h';
                        break;
                    case 1:
                        pipChar = 'd';
                        break;
                    case 2:
                        pipChar = 'c';
                        break;
                    case 3:
                        pipChar = 's';
                        break;
                    default:
                        pipChar = 'h';
                        break;
                }

                // File names join the rank label and the suit letter; for example, 10 with d loads
                // 10d into slot 1*13+8 = 21.
                cardsSmall[(pip * 13) + 0] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\2" + pipChar);
                cardsSmall[(pip * 13) + 1] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\3" + pipChar);
                cardsSmall[(pip * 13) + 2] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\4" + pipChar);
                cardsSmall[(pip * 13) + 3] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\5" + pipChar);
                cardsSmall[(pip * 13) + 4] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\6" + pipChar);
                cardsSmall[(pip * 13) + 5] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\7" + pipChar);
                cardsSmall[(pip * 13) + 6] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\8" + pipChar);
                cardsSmall[(pip * 13) + 7] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\9" + pipChar);
                cardsSmall[(pip * 13) + 8] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\10" + pipChar);
                cardsSmall[(pip * 13) + 9] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\J" + pipChar);
                cardsSmall[(pip * 13) + 10] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\Q" + pipChar);
                cardsSmall[(pip * 13) + 11] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\K" + pipChar);
                cardsSmall[(pip * 13) + 12] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\A" + pipChar);

                // Large cards use the same index and file name as the small ones, taken from the
                // Cards-Large folder.
                cardsLarge[(pip * 13) + 0] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\2" + pipChar);
                cardsLarge[(pip * 13) + 1] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\3" + pipChar);
                cardsLarge[(pip * 13) + 2] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\4" + pipChar);
                cardsLarge[(pip * 13) + 3] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\5" + pipChar);
                cardsLarge[(pip * 13) + 4] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\6" + pipChar);
                cardsLarge[(pip * 13) + 5] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\7" + pipChar);
                cardsLarge[(pip * 13) + 6] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\8" + pipChar);
                cardsLarge[(pip * 13) + 7] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\9" + pipChar);
                cardsLarge[(pip * 13) + 8] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\10" + pipChar);
                cardsLarge[(pip * 13) + 9] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\J" + pipChar);
                cardsLarge[(pip * 13) + 10] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\Q" + pipChar);
                cardsLarge[(pip * 13) + 11] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\K" + pipChar);
                cardsLarge[(pip * 13) + 12] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\A" + pipChar);
            }

            // The joker, back and wild textures go into the slots named by Constants, so those
            // constants must be valid indices in these 55-slot arrays and must not collide with
            // the 52 suit slots.
            cardsSmall[Constants.JOKER_INDEX] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\Joker");
            cardsLarge[Constants.JOKER_INDEX] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\Joker");
            cardsSmall[Constants.BACK_INDEX] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\Back");
            cardsLarge[Constants.BACK_INDEX] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\Back");
            cardsSmall[Constants.WILD_INDEX] = Game.Content.Load<Texture2D>("Textures\\Cards-Small\\Wild");
            cardsLarge[Constants.WILD_INDEX] = Game.Content.Load<Texture2D>("Textures\\Cards-Large\\Wild");

            // Raised only after both decks and the three special cards are assigned.
            cardsLoaded = true;
        }

        /* LOAD GUI TEXTURES
         * -- hand, small, subhand and badugi rank textures are loaded into texture arrays
         * -- SETS FLAG WHEN COMPLETE
         */
        public void BackgroundLoadRanks()
        {
            // Load hand ranks
            handRank[0] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-high");
            // Slots follow the order from high card up to five of a kind. LoadHandRank indexes
            // this array by casting a HandRank, so that enum's integer values must follow the same
            // order.
            handRank[1] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-pair");
            handRank[2] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-2pair");
            handRank[3] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-3kind");
            handRank[4] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-straight");
            handRank[5] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-flush");
            handRank[6] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-full");
            handRank[7] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-4kind");
            handRank[8] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-straight-flush");
            handRank[9] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-royal-flush");
            handRank[10] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-5kind");

            // Load small ranks
            smallRank[0] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-high-small");
            // Small images use the same eleven positions as the large ones, with the -small
            // suffix.
            smallRank[1] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-pair-small");
            smallRank[2] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-2pair-small");
            smallRank[3] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-3kind-small");
            smallRank[4] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-straight-small");
            smallRank[5] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-flush-small");
            smallRank[6] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-full-small");
            smallRank[7] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-4kind-small");
            smallRank[8] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-straight-flush-small");
            smallRank[9] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-royal-small");
            smallRank[10] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-5kind-small");

            // Load subhand ranks
            subhandRank[0] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-high-sub");
            // Subhand images fill only three slots, and badugi images below fill four.
            subhandRank[1] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-pair-sub");
            subhandRank[2] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-low-sub");

            // Load badugi ranks
            badugiRank[0] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-badugi1");
            badugiRank[1] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-badugi2");
            badugiRank[2] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-badugi3");
            badugiRank[3] = Game.Content.Load<Texture2D>("Textures\\Ranks\\rank-badugi4");

            // Set after all four rank arrays are filled.
            ranksLoaded = true;
        }

        /* BACKGROUND LOAD OTHER ASSETS
        /  
        /  Loads other assets like poker evaluator tables and animations
        */
        public void BackgroundLoadOther()
        {
            // Load animations
            animations[0] = Game.Content.Load<Animation.AnimationData>("Animations\\Idle");
            // These slot numbers are what LoadAnimation reaches by casting an AnimationType, so
            // that enum's values must map to slots 0 to 6 in this order.
            animations[1] = Game.Content.Load<Animation.AnimationData>("Animations\\IdleCards");
            animations[2] = Game.Content.Load<Animation.AnimationData>("Animations\\BetCards");
            animations[3] = Game.Content.Load<Animation.AnimationData>("Animations\\FoldCards");
            animations[4] = Game.Content.Load<Animation.AnimationData>("Animations\\DrawFirst");
            animations[5] = Game.Content.Load<Animation.AnimationData>("Animations\\Discard");
            animations[6] = Game.Content.Load<Animation.AnimationData>("Animations\\CheckCards");

            // Load poker hand evaluator
            Evaluator.LoadTables();

            // Raised only after the evaluator tables call returns, so LoadIncremental also waits
            // for those tables.
            otherLoaded = true;
        }

        /* BACKGROUND LOAD GENERATED STRINGS
         * -- SOME STRINGS ARE APPEARS MANY TIMES AND MUST BE PRE-GENERATED
         * -- GENERATED STRINGS ARE STORED IN MEMORY FOR DISPLAY
         */
        public void BackgroundLoadStrings()
        {
            // Load rules strings
            ruleStrings = new Texture2D[Text.RULES.Length];
            // Each entry is rendered into a texture by the text service fetched in Initialize, so
            // this method needs Initialize to have run first. Each output array is sized to its
            // Text source, so there is always exactly one texture per entry.
            for (int i = 0; i < Text.RULES.Length; i++)
            {
                ruleStrings[i] = text.CreateTextOutline(
                    FontType.MENU,
                    Constants.RULES_WIDTH,
                    Constants.RULES_HEIGHT,
                    Constants.MENU_FONT_OFFSET,
                    Constants.RULES_FONT_SIZE,
                    Text.RULES[i],
                    false,
                    Constants.MENU_FONT_COLOR,
                    Color.Black,
                    new Vector2(0, 0)
                );
            }

            // Load hand strings
            handStrings = new Texture2D[Text.HAND_DESCRIPTION.Length];
            // Hand descriptions are rendered with the same size, font and colour settings as the
            // rules text.
            for (int i = 0; i < Text.HAND_DESCRIPTION.Length; i++)
            {
                handStrings[i] = text.CreateTextOutline(
                    FontType.MENU,
                    Constants.RULES_WIDTH,
                    Constants.RULES_HEIGHT,
                    Constants.MENU_FONT_OFFSET,
                    Constants.RULES_FONT_SIZE,
                    Text.HAND_DESCRIPTION[i],
                    false,
                    Constants.MENU_FONT_COLOR,
                    Color.Black,
                    new Vector2(0, 0)
                );
            }

            // Load basic strings
            basicStrings = new Texture2D[Text.BASICS_DESCRIPTION.Length];
            // Basics descriptions also reuse the rules settings.
            for (int i = 0; i < Text.BASICS_DESCRIPTION.Length; i++)
            {
                basicStrings[i] = text.CreateTextOutline(
                    FontType.MENU,
                    Constants.RULES_WIDTH,
                    Constants.RULES_HEIGHT,
                    Constants.MENU_FONT_OFFSET,
                    Constants.RULES_FONT_SIZE,
                    Text.BASICS_DESCRIPTION[i],
                    false,
                    Constants.MENU_FONT_COLOR,
                    Color.Black,
                    new Vector2(0, 0)
                );
            }

            // Game names use the menu-option width and height and the game-list font size, and
            // pass true instead of false for the boolean argument, unlike the three blocks above.
            gameStrings = new Texture2D[Text.GAME.Length];
            for (int i = 0; i < Text.GAME.Length; i++)
            {
                gameStrings[i] = text.CreateTextOutline(
                    FontType.MENU,
                    Constants.MENU_OPTION_WIDTH,
                    Constants.MENU_OPTION_HEIGHT,
                    Constants.MENU_FONT_OFFSET,
                    Constants.GAME_LIST_FONT_SIZE,
                    Text.GAME[i],
                    true,
                    Constants.MENU_FONT_COLOR,
                    Color.Black,
                    new Vector2(0, 0)
                );
            }

            // Set once all four arrays exist; because it is set only here, loaded also cannot
            // become true before the strings are rendered.
            stringsLoaded = true;
        }

        /* LOAD ASSETS TO FULLY COMPLETE A LOADING TASK
         * -- ONLY GENERATES THE STRINGS ONCE ALL BACKGROUND THREADS ARE DONE
         */
        public void LoadIncremental()
        {
            // Nothing happens until every loader thread has raised its flag, because rendering the
            // strings is left until all other assets are in place.
            if (otherLoaded && texturesLoaded && modelsLoaded && ranksLoaded && cardsLoaded)
            {
                if (!stringsLoaded)
                {
                    // With the flags up but no strings rendered, this call renders them on the
                    // calling thread. The !loaded test always passes here, because loaded is set
                    // only after stringsLoaded.
                    if (!loaded)
                    {
                        BackgroundLoadStrings();
                    }
                }
                else
                {
                    // Completion takes at least two calls after the threads finish: the first
                    // renders the strings and the next sets loaded. Every later call sets it again
                    // with no other effect.
                    loaded = true;
                }
            }
        }

        /* CHECK ASSET LOADER
         * -- DOES THE ASSET MANAGER HAVE ANY MORE TO LOAD?
         */
        public bool IsLoaded()
        {
            // Reports only the flag set by LoadIncremental, not the thread flags, so it stays
            // false until LoadIncremental has run again after the strings were rendered.
            return loaded;
        }

        /* LOAD MENU EFFECT
        /  
        /  Loads the pre-loaded menu shader effect for the GUI
        */
        public Effect LoadMenuEffect()
        {
            // The shader is loaded synchronously in PreLoad, so it is available as soon as
            // Initialize returns.
            return menuShader;
        }

        /* LOAD 3D MODEL
         * -- ACCESS PRE-LOADED 3D MODELS USING ASSET LIBARY
         */
        public Model LoadModel(int assetID)
        {
            // IDs of 26 or more return null. An ID inside the range can also return null while
            // BackgroundLoadModels has not yet reached that slot.
            if (assetID < models.Length)
            {
                return models[assetID];
            }
            else
            {
                return null;
            }
        }

        /* LOAD CHIPSET
        /  
        /  Loads the chipset used to represent betting
        */
        public Model[] LoadChipset()
        {
            // Returns the array itself rather than a copy, so chip slots the caller already holds
            // fill in as the model thread reaches them.
            return chipModels;
        }

        /* LOAD 2D TEXTURE
         * -- ACCESS PRE-LOADED 2D TEXTURES USING ASSET LIBRAY
         */
        public Texture2D LoadTexture(int assetID)
        {
            // IDs of 32 or more return null, and a slot still being filled by
            // BackgroundLoadTextures also returns null.
            if (assetID < textures.Length)
            {
                return textures[assetID];
            }
            else
            {
                return null;
            }
        }

        /* LOAD RULES STRING
         * -- ACCESS PRE-LOADED RULES STRINGS USING ASSET LIBARY
         */
        public Texture2D LoadRuleString(int stringID)
        {
            // ruleStrings is created only in BackgroundLoadStrings, so this must not be called
            // before the strings are rendered. IDs at or beyond the number of rule entries return
            // null.
            if (stringID < ruleStrings.Length)
            {
                return ruleStrings[stringID];
            }
            else
            {
                return null;
            }
        }

        /* LOAD HAND STRING
        * -- ACCESS PRE-LOADED HAND STRINGS USING ASSET LIBARY
         */
        public Texture2D LoadHandString(int stringID)
        {
            // Same rules as LoadRuleString, with the bound set by the number of hand descriptions.
            if (stringID < handStrings.Length)
            {
                return handStrings[stringID];
            }
            else
            {
                return null;
            }
        }

        // Load basic string
        public Texture2D LoadBasicString(int stringID)
        {
            // Bound is the number of basics descriptions; the array exists only after
            // BackgroundLoadStrings has run.
            if (stringID < basicStrings.Length)
            {
                return basicStrings[stringID];
            }
            else
            {
                return null;
            }
        }

        /* LOAD GAME STRING
         * -- RETURNS NULL FOR AN ID BEYOND THE GENERATED STRINGS
         * -- STRINGS ARE GENERATED ONCE ALL OTHER ASSETS ARE LOADED
         */
        public Texture2D LoadGameString(int stringID)
        {
            // The bound comes from the Text.GAME length used when the array was built.
            if (stringID < gameStrings.Length)
            {
                return gameStrings[stringID];
            }
            else
            {
                return null;
            }
        }

        /* LOAD DECK OF 55 CARDS
        /  
        /  Loads texture array of cards
        */
        public Texture2D[] LoadDeckSmall()
        {
            // Both decks return the array itself, so card slots fill in as the card thread
            // progresses; an unloaded slot reads as null.
            return cardsSmall;
        }
        public Texture2D[] LoadDeckLarge()
        {
            return cardsLarge;
        }

        /* LOAD BORDER TEXTURES
        /  
        /  Loads set of border textures
        */
        public Texture2D[] LoadBorders()
        {
            // Returns the array itself; both border arrays are filled by the texture thread.
            return borders;
        }
        public Texture2D[] LoadPotBorders()
        {
            return potBorders;
        }

        /* LOAD RANK IMAGES
         * -- THREE TYPES AND TWO SIZES WITH FIVE/BADUGI/LOW
         */
        public Texture2D LoadHandRank(HandRank rank)
        {
            // Casts the rank directly to a slot, so its integer value must lie between 0 and 10.
            return handRank[(int)rank];
        }
        public Texture2D LoadSmallRank(HandRank rank)
        {
            // Same 0 to 10 range as LoadHandRank, because smallRank has the same eleven slots.
            return smallRank[(int)rank];
        }
        public Texture2D LoadSubhandRank(HandRank rank)
        {
            // The cast value must be 0, 1 or 2.
            return subhandRank[(int)rank];
        }
        public Texture2D LoadBadugiRank(HandRank rank)
        {
            // The cast value must be between 0 and 3.
            return badugiRank[(int)rank];
        }

        /* LOAD ANIMATIONS
        /  
        /  Loads xml animation file data from memory
        */
        public Animation.AnimationData LoadAnimation(AnimationType type)
        {
            // The cast value must be between 0 and 6, matching the seven slots that
            // BackgroundLoadOther fills.
            return animations[(int)type];
        }

        /* UPDATE
         * -- UPDATES THE BASE GAME COMPONENT
         */
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Only forwards to the base component; loading progress is not advanced from here.
            base.Update(gameTime);
        }
    }
}
