// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices sign-in types (Gamer, SignedInGamer,
// GamerPresence, GamerPrivileges, GamerServicesComponent): one local, non-guest profile is signed in on
// player one, named after the user's login.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum GamerPresenceMode
    {
        None, SinglePlayer, Multiplayer, LocalCoOp, LocalVersus, OnlineCoOp, OnlineVersus, VersusComputer, Stage, Level,
        CoOpStage, CoOpLevel, ArcadeMode, CampaignMode, ChallengeMode, ExplorationMode, PracticeMode, PuzzleMode, ScenarioMode,
        StoryMode, SurvivalMode, TutorialMode, DifficultyEasy, DifficultyMedium, DifficultyHard, DifficultyExtreme, Score,
        VersusScore, Winning, Losing, ScoreIsTied, Outnumbered, OnARoll, InCombat, BattlingBoss, TimeAttack, TryingForRecord,
        FreePlay, WastingTime, StuckOnAHardBit, NearlyFinished, LookingForGames, WaitingForPlayers, WaitingInLobby,
        SettingUpMatch, PlayingWithFriends, AtMenu, StartingGame, Paused, GameOver, WonTheGame, ConfiguringSettings,
        CustomizingPlayer, EditingLevel, InGameStore, WatchingCutscene, WatchingCredits, PlayingMinigame, FoundSecret,
        CornflowerBlue
    }

    /// <summary>
    /// A player known by a gamertag.
    /// </summary>
    public abstract class Gamer
    {
        static SignedInGamerCollection signedInGamers = new SignedInGamerCollection(new SignedInGamer[] { new SignedInGamer() });

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public string Gamertag { get; internal set; }
    }

    /// <summary>
    /// The one local profile, signed in on player one.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        GamerPresence presence;
        GamerPrivileges privileges;
        AvatarDescription avatar;

        /// <summary>
        /// Raises SignedOut, as signing out in the Guide would; only a test calls this.
        /// </summary>
        public static void SignOut()
        {
            if (SignedOut != null)
            {
                SignedOut(null, new SignedOutEventArgs());
            }
        }

        internal SignedInGamer()
        {
            Gamertag = Environment.UserName;
            presence = new GamerPresence();
            privileges = new GamerPrivileges();
            avatar = new AvatarDescription(new byte[1021]);
        }

        public PlayerIndex PlayerIndex { get { return PlayerIndex.One; } }
        public bool IsGuest { get { return false; } }
        public GamerPresence Presence { get { return presence; } }
        public GamerPrivileges Privileges { get { return privileges; } }
        public AvatarDescription Avatar { get { return avatar; } }
    }

    /// <summary>
    /// The signed-in gamers; indexing by a pad with no profile gives null.
    /// </summary>
    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> gamers) : base(gamers) { }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? Items[0] : null; }
        }
    }

    public class SignedOutEventArgs : EventArgs { }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get { return true; } }
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class GamerPrivilegeException : Exception { }

    /// <summary>
    /// Starts nothing: the stand-in gamer services need no pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
