using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    /// <summary>
    /// Constants used throughout the game.
    /// </summary>
    public static class Constants
    {
        #region Constants

        /// <summary>
        /// Version number of the game.
        /// </summary>
        public static int VERSION_NUMBER = 1;

        #endregion ////End Of Constants

        #region Table Game Information

        /// <summary>
        /// The game lists for different table types.
        /// </summary>
        public static GameType[][] GAME_CHOICES =
            new GameType[15][]
            {
                new GameType[]{ GameType.FIVE_CARD_STUD, GameType.FIVE_CARD_DRAW, GameType.FIVE_CARD_STUD_BLIND, 
                    GameType.CHICAGO, GameType.FOLLOW_THE_QUEEN, GameType.BASEBALL, 
                    GameType.CRAZY_PINEAPPLE, GameType.PINEAPPLE, GameType.TEXAS_HOLDEM, 
                    GameType.OMAHA, GameType.SPIT, GameType.THREE_CARD_STUD, 
                    GameType.SEVEN_CARD_STUD, GameType.PAI_GOW_POKER, GameType.MINI_PAI_GOW_POKER,
                    GameType.BLIND_MAN_THREE, GameType.BLIND_MAN_FIVE, GameType.BLIND_MAN_SEVEN,
                    GameType.LOWBALL_THREE, GameType.LOWBALL_FIVE, GameType.LOWBALL_SEVEN,
                    GameType.SINGLE_DRAW_LOWBALL, GameType.TRIPLE_DRAW_LOWBALL, GameType.CINCINNATI,
                    GameType.MISSISSIPPI, GameType.WILDCAT, GameType.TEXAS_BLUFF, GameType.FIVE_HI_LO,
                    GameType.SEVEN_HI_LO, GameType.OMAHA_HI_LO, GameType.RAZZ, GameType.BADUGI},
                new GameType[]{ GameType.TEXAS_HOLDEM},
                new GameType[]{ GameType.FIVE_CARD_STUD},
                new GameType[]{ GameType.SEVEN_CARD_STUD},
                new GameType[]{ GameType.OMAHA},
                new GameType[]{ GameType.OMAHA_HI_LO},
                new GameType[]{ GameType.RAZZ},
                new GameType[]{ GameType.BADUGI},
                new GameType[]{ GameType.TEXAS_HOLDEM, GameType.OMAHA_HI_LO, GameType.RAZZ, 
                    GameType.SEVEN_CARD_STUD, GameType.SEVEN_HI_LO},
                new GameType[]{ GameType.TEXAS_HOLDEM, GameType.OMAHA_HI_LO, GameType.SEVEN_CARD_STUD, 
                    GameType.SEVEN_HI_LO},
                new GameType[]{ GameType.RAZZ, GameType.OMAHA_HI_LO, GameType.SEVEN_CARD_STUD, 
                    GameType.SEVEN_HI_LO},
                new GameType[]{ GameType.BADUGI, GameType.RAZZ, GameType.OMAHA_HI_LO},
                new GameType[]{ GameType.FIVE_CARD_STUD, GameType.FIVE_CARD_DRAW, GameType.FIVE_CARD_STUD_BLIND, 
                    GameType.CHICAGO, GameType.FOLLOW_THE_QUEEN, GameType.BASEBALL, 
                    GameType.SPIT, GameType.THREE_CARD_STUD, GameType.SEVEN_CARD_STUD, 
                    GameType.PAI_GOW_POKER, GameType.MINI_PAI_GOW_POKER, GameType.BLIND_MAN_THREE, 
                    GameType.BLIND_MAN_FIVE, GameType.BLIND_MAN_SEVEN, GameType.LOWBALL_THREE, 
                    GameType.LOWBALL_FIVE, GameType.LOWBALL_SEVEN, GameType.SINGLE_DRAW_LOWBALL, 
                    GameType.TRIPLE_DRAW_LOWBALL, GameType.MISSISSIPPI, GameType.FIVE_HI_LO, 
                    GameType.SEVEN_HI_LO, GameType.RAZZ},
                new GameType[]{ GameType.CRAZY_PINEAPPLE, GameType.PINEAPPLE, GameType.TEXAS_HOLDEM, 
                    GameType.OMAHA, GameType.CINCINNATI, GameType.WILDCAT, GameType.TEXAS_BLUFF, 
                    GameType.OMAHA_HI_LO, GameType.BADUGI},
                new GameType[]{ GameType.FIVE_HI_LO, GameType.SEVEN_HI_LO, GameType.OMAHA_HI_LO}
            };

        /// <summary>
        /// Specifies which games are to be shown during the table choice rotation.
        /// </summary>
        public static bool[] GAME_ROTATION = { false, true, false, false, true, true, true, true, true, 
                                                 true, true, true, false, false, false};

        /// <summary>
        /// Specifies which games are to be shown in the trial version of the game.
        /// </summary>
        public static bool[] TRIAL_GAMES = { true, true, false, false, false, false, false, true,
                                               true, true, true, false, false, true, false, false, true,
                                               false, false, false, true, true, false, false, false,
                                               true, false, true, false, false, false, true };

        /// <summary>
        /// Specifies which blind leveis are time limited in the trial version of the game.
        /// </summary>
        public static bool[] TRIAL_LIMIT = { true, true, false, false };

        /// <summary>
        /// Specifies which blind leveis are only used in the trial version of the game.
        /// </summary>
        public static bool[] TRIAL_STAKES = { true, true, true, true, true, false, false, false, false, false, false };

        /// <summary>
        /// Specifies which opponent choices are used in the trial version of the game.
        /// </summary>
        public static bool[] TRIAL_CHOICES = { true, true, true, false, false, false, false, false, true, false, false, 
                                                 false, true, true, false};
        #endregion ////End Of Table Game Information

        #region Camera Related Constants

        /// <summary>
        /// Specifies the zoom on the camera when it is at its closest to the table.
        /// </summary>
        public static float MAX_ZOOM = 250;

        /// <summary>
        /// Specifies the zoom on the camera when it is at its furthest from the table.
        /// </summary>
        public static float MIN_ZOOM = 0;

        /// <summary>
        /// Specifies the field of view of the camera.
        /// </summary>
        public static float FIELD_OF_VIEW = 45f;

        /// <summary>
        /// Specifies the minimum viewing depth of the camera.
        /// </summary>
        public static float MIN_VIEWING_DEPTH = 1f;

        /// <summary>
        /// Specifies the maximum viewing depth of the camera.
        /// </summary>
        public static float MAX_VIEWING_DEPTH = 1000f;

        #endregion ////End Of Camera Related Constants

        #region Graphics Related Constants

        /// <summary>
        /// The position of the light in the scenes.
        /// </summary>
        public static Vector3 LIGHT_POSITION = new Vector3(0, 15, 0);

        /// <summary>
        /// The color of the light in the scenes.
        /// </summary>
        public static Vector3 LIGHT_COLOR = new Vector3(1, 1, 1);

        /// <summary>
        /// Specifies the transparency of a room.
        /// </summary>
        public static float ROOM_ALPHA = 0.65f;

        /// <summary>
        /// Specifies the background color of the game.
        /// </summary>
        public static Color BACKGROUND_COLOR = Color.Black;

        /// <summary>
        /// The font color of the main menu and options.
        /// </summary>
        public static Color MENU_FONT_COLOR = Color.Yellow;

        /// <summary>
        /// The font of the title of the game.
        /// </summary>
        public static Color TITLE_FONT_COLOR = Color.Aquamarine;

        /// <summary>
        /// The color of wild items in the game.
        /// </summary>
        public static Vector3 WILD_COLOR = Color.Blue.ToVector3();

        /// <summary>
        /// The color of winning hands.
        /// </summary>
        public static Vector3 WIN_COLOR = Color.Yellow.ToVector3();

        /// <summary>
        /// The color of cards when folded.
        /// </summary>
        public static Vector3 FOLD_COLOR = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// The color of the game being highlighted.
        /// </summary>
        public static Vector3 GAME_GLOW_COLOR = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// The color of inactive objects in the game.
        /// </summary>
        public static Vector3 INACTIVE_COLOR = Color.Magenta.ToVector3();

        /// <summary>
        /// The font used for player's bankrolls.
        /// </summary>
        public static FontType BANKROLL_FONT = FontType.WHITE_RABBIT;

        /// <summary>
        /// The font used for game names.
        /// </summary>
        public static FontType GAME_FONT = FontType.WHITE_RABBIT;

        /// <summary>
        /// The size of the bankroll font.
        /// </summary>
        public static float BANKROLL_FONT_SIZE = 1f;

        /// <summary>
        /// The size of the game lists in the game choice rotation.
        /// </summary>
        public static float GAME_LIST_FONT_SIZE = 0.95f;

        #endregion ////End Of Graphics Related Constants

        #region Game Related Constants

        /// <summary>
        /// Minimum wait time (pauses) between player's actions.
        /// </summary>
        public static int[] STATE_TIMER = new int[] { 100, 100, 1500, 500, 500, 500, 500, 1000, 
                                                     100, 5000, 100, 100 };

        /// <summary>
        /// Minimum wait time for AI in show down.
        /// </summary>
        public static int AI_TIMER = 1000;

        /// <summary>
        /// Minimum wait time for opponent choice rotation.
        /// </summary>
        public static float MENU_TRANSITION_TIMER = 250;

        /// <summary>
        /// Specifies the level of glow for menus when destination menu is lit.
        /// </summary>
        public static float MENU_GLOW_INCREMENT = 0.015f;

        /// <summary>
        /// Specifies the level of glow for menus when destination menu is unlit.
        /// </summary>
        public static float MENU_GLOW_RESET = 1;

        /// <summary>
        /// Specifies the level of glow for wild animations when animation is active.
        /// </summary>
        public static float WILD_GLOW_INCREMENT = 0.025f;

        /// <summary>
        /// Specifies the level of glow for wild animations when animations are on a delay.
        /// </summary>
        public static float WILD_GLOW_RESET = 5;

        /// <summary>
        /// Specifies the time delay between cycles of wild animations
        /// </summary>
        public static float WILD_GLOW_WAIT = 1f;

        /// <summary>
        /// Minimum wait time when dealing showdown.
        /// </summary>
        public static int SHOW_DRAW_TIMER = 500;

        /// <summary>
        /// Minimum wait time before a betting sound is played.
        /// </summary>
        public static int BET_SOUND_DELAY = 1000;

        /// <summary>
        /// Minimum wait time before a checking sound is played.
        /// </summary>
        public static int CHECK_SOUND_DELAY = 500;

        /// <summary>
        /// Index of the joker model in the model bank.
        /// </summary>
        public static int JOKER_INDEX = 52;

        /// <summary>
        /// Index of the back model in the model bank.
        /// </summary>
        public static int BACK_INDEX = 53;

        /// <summary>
        /// Index of the wild card model in the model bank.
        /// </summary>
        public static int WILD_INDEX = 54;

        /// <summary>
        /// Specifies the maximum number of players simultaneously at the table.
        /// </summary>
        public static int MAX_PLAYER_COUNT = 7;

        /// <summary>
        /// Specifies the maximum number of cards a player can have in their communal hand.
        /// </summary>
        public static int MAX_CARD_COUNT = 11;

        /// <summary>
        /// Number of cards in a deck without jokers.
        /// </summary>
        public static int CARD_COUNT = 52;

        /// <summary>
        /// Number of suits in a deck, SUIT_HEART to SUIT_SPADE.
        /// </summary>
        public static int SUIT_COUNT = 4;

        /// <summary>
        /// Number of ranks in a suit, RANK_TWO to RANK_ACE.
        /// </summary>
        public static int RANK_COUNT = 13;

        /// <summary>
        /// Lowest card required for qualifying in Five card low games.
        /// </summary>
        public static Rank FIVE_LO_QUALIFIER = Rank.RANK_TEN;

        /// <summary>
        /// Lowest card required for qualifying in Seven card low games.
        /// </summary>
        public static Rank SEVEN_LO_QUALIFIER = Rank.RANK_EIGHT;

        /// <summary>
        /// Specifies that the AI must simulate the hand to evaluate hand strength.
        /// </summary>
        public static byte UNKNOWN_HAND_STRENGTH = 19;

        /// <summary>
        /// Specifies the win probability difference for the AI to decide to call.
        /// </summary>
        public static int DIFF_CALL = -20;

        /// <summary>
        /// Specifies the win probability difference for the AI to decide to raise.
        /// </summary>
        public static int DIFF_RAISE = 30;

        /// <summary>
        /// Specifies the maximum number of time limits to be passed to increment blind levels.
        /// </summary>
        public static int RAISE_LIMIT = 4;

        /// <summary>
        /// Specifies the number of times to rotate in the table choice process.
        /// </summary>
        public static int HAND_ROTATION = 7;

        #endregion ////End Of Game Related Constants

        #region Font Related Constants

        /// <summary>
        /// Size of the title text in main menu and options.
        /// </summary>
        public static float MENU_TITLE_SIZE = 0.6f;

        /// <summary>
        /// Size of menu text in main menu and options.
        /// </summary>
        public static float MENU_OPTION_SIZE = 1f;

        /// <summary>
        /// Size of game name during the table choice process.
        /// </summary>
        public static float CREATE_STAT_SIZE = 0.9f;

        /// <summary>
        /// Offset between menu option text and blocks.
        /// </summary>
        public static float MENU_FONT_OFFSET = 3.5f;

        /// <summary>
        /// The width of the menu blocks.
        /// </summary>
        public static int MENU_OPTION_WIDTH = 576;

        /// <summary>
        /// The height of the menu blocks.
        /// </summary>
        public static int MENU_OPTION_HEIGHT = 96;

        /// <summary>
        /// Number of menu options shown at once in the rules menu.
        /// </summary>
        public static int MENU_OPTION_COUNT = 6;

        /// <summary>
        /// The width of the rule pages.
        /// </summary>
        public static int RULES_WIDTH = 1366;

        /// <summary>
        /// The height of the rule pages.
        /// </summary>
        public static int RULES_HEIGHT = 480;

        /// <summary>
        /// Size of the instructions at the table rules screen.
        /// </summary>
        public static float INSTRUCTION_FONT_SIZE = 0.6f;

        /// <summary>
        /// Size of the table rules text.
        /// </summary>
        public static float RULES_FONT_SIZE = 1f;

        #endregion ////End Of Font Related Constants

        #region Wild Card Related Constants

        /// <summary>
        /// Specifies for each game whether wild card animations are used.
        /// </summary>
        public static bool[] WILD_OPTION =
            {
                true, true, true, false, false, false, false, false, false, false, false, 
                false, true, false, false, false, true, true, false, false, false, false, 
                false, false, false, false, false, false, false, false, false, false
            };

        /// <summary>
        /// Specifies the cards to be used for wild card animations.
        /// </summary>
        public static Card[][] WILD_CARDS =
            {
                new Card[] {},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_TWO), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_TWO),
                    new Card(Suit.SUIT_HEART, Rank.RANK_TWO),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_TWO)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_THREE), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_THREE),
                    new Card(Suit.SUIT_HEART, Rank.RANK_THREE),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_THREE)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_FOUR), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_FOUR),
                    new Card(Suit.SUIT_HEART, Rank.RANK_FOUR),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_FOUR)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_FIVE), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_FIVE),
                    new Card(Suit.SUIT_HEART, Rank.RANK_FIVE),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_FIVE)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_SIX), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_SIX),
                    new Card(Suit.SUIT_HEART, Rank.RANK_SIX),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_SIX)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_SEVEN), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_SEVEN),
                    new Card(Suit.SUIT_HEART, Rank.RANK_SEVEN),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_SEVEN)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_EIGHT), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_EIGHT),
                    new Card(Suit.SUIT_HEART, Rank.RANK_EIGHT),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_EIGHT)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_NINE), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_NINE),
                    new Card(Suit.SUIT_HEART, Rank.RANK_NINE),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_NINE)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_TEN), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_TEN),
                    new Card(Suit.SUIT_HEART, Rank.RANK_TEN),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_TEN)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_JACK), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_JACK),
                    new Card(Suit.SUIT_HEART, Rank.RANK_JACK),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_JACK)},
                new Card[] {new Card(Suit.SUIT_HEART, Rank.RANK_JACK), 
                    new Card(Suit.SUIT_SPADE, Rank.RANK_JACK)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_QUEEN), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_QUEEN),
                    new Card(Suit.SUIT_HEART, Rank.RANK_QUEEN),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_QUEEN)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_KING), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_KING),
                    new Card(Suit.SUIT_HEART, Rank.RANK_KING),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_KING)},
                new Card[] {new Card(Suit.SUIT_HEART, Rank.RANK_KING)},
                new Card[] {new Card(Suit.SUIT_CLUB, Rank.RANK_ACE), 
                    new Card(Suit.SUIT_DIAMOND, Rank.RANK_ACE),
                    new Card(Suit.SUIT_HEART, Rank.RANK_ACE),
                    new Card(Suit.SUIT_SPADE, Rank.RANK_ACE)}
            };

        #endregion ////End Of Wild Card Related Constants
    }
}
