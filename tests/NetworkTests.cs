/*
 * Plays network games in one scripted run and records what each console saw in a string-keyed log.
 * Both tests then assert on that log. The host drives the runner's frames and pad, while a second
 * StateManager acts as the client with its own scripted pad. The client is updated once per host
 * frame through Both, with the input service swapped around each update. The run finds no session,
 * hosts a link game, lets the client join, and plays until both tables finish a hand. It then
 * accepts invites to a player match, first out of trial mode and then in it, and finally signs
 * out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace PokerNight.Tests
{
    /// <summary>
    /// Network play over the in-process session stand-in. Only one game can run in a process, so
    /// one run plays both parts and each test checks what its part saw: a host and a client table
    /// play a hand, then an invite is accepted in the middle of that game.
    /// </summary>
    public class NetworkTests
    {
        /// <summary>
        /// Lazy runs the script once, on first use by either test, and both tests read the same
        /// log. Under the default thread-safe mode, an exception from the script is cached and
        /// rethrown to each reader.
        /// </summary>
        static readonly Lazy<Dictionary<string, object>> seen = new Lazy<Dictionary<string, object>>(() =>
        {
            Dictionary<string, object> log = new Dictionary<string, object>();
            try
            {
                // The run is capped at 8000 frames.
                GameRunner.Run(game => Script(game, log), maxFrames: 8000);
            }
            finally
            {
                // This restores trial mode even when the run throws, since Script turns it off
                // first.
                Guide.IsTrialMode = true;
            }
            return log;
        });

        /// <summary>
        /// Opens a menu entry by selecting its row, then pressing A until the opened condition
        /// holds.
        /// </summary>
        static IEnumerable Open(GameRunner game, int entry, Func<bool> opened)
        {
            foreach (object step in game.Select(entry)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, opened)) yield return step;
        }

        /// <summary>Runs the client console before each frame of the game until done holds.</summary>
        static IEnumerable Both(Action update, Func<bool> done)
        {
            // Update runs before the first check and after every yielded frame, so the client gets
            // at least one update even when done already holds.
            for (update(); !done(); update())
                yield return null;
        }

        static Substate State(GameState table) { return (Substate)GameRunner.Field(table, "currentState"); }

        /// <summary>
        /// Joins stakes, currency, limit and game choices, so both tables can be compared as one
        /// string.
        /// </summary>
        static string Rules(GameState table) { return table.currentStakes + " " + table.currentCurrency + " " + table.currentLimit + " " + table.currentGameChoices; }

        /// <summary>Seats, cash, winners, hand ranks and cards as one table sees them.</summary>
        static string Seats(GameState table)
        {
            // An empty seat shows as "-". The cast to object makes the null check a reference
            // comparison, bypassing any == overload on the hand type.
            return string.Join(" | ", table.players.Select(p => p == null ? "-" : p.ID + " " + p.Cash + " " + p.wonHand + " "
                + ((object)p.hand == null ? "" : p.hand.Ranking + " ") + string.Join(",", p.cards.Select(Card.CardIndex))));
        }

        static IEnumerable Script(GameRunner game, Dictionary<string, object> log)
        {
            Guide.IsTrialMode = false;
            foreach (object step in game.Until(() => game.Top is SelectState)) yield return step;
            foreach (object step in game.PressUntil(Buttons.Start, () => game.Top is MainMenuState)) yield return step;
            foreach (object step in Open(game, 1, () => game.Top is NetworkMenuState)) yield return step;
            // Nobody hosts yet: Find Link Game lists no session.
            foreach (object step in Open(game, 3, () => game.Top is FindGameState)) yield return step;
            BaseState find = game.Top;
            // This waits until the search has finished and a sessions list exists, so the count
            // below is final.
            foreach (object step in game.Until(() => GameRunner.Field(find, "sessions") != null && !(bool)GameRunner.Field(find, "searching"))) yield return step;
            log["none found"] = ((ICollection)GameRunner.Field(find, "sessions")).Count;
            foreach (object step in game.PressUntil(Buttons.B, () => game.Top is NetworkMenuState)) yield return step;
            // Create Link Game, stakes and currency one step up.
            foreach (object step in Open(game, 2, () => game.Top is CreateGameState)) yield return step;
            foreach (int row in new[] { 1, 2 })
            {
                foreach (object step in game.Select(row)) yield return step;
                // Right is pressed on rows 1 and 2 until each option reports selection 1. The test
                // expects "QUARTER EURO" from this.
                foreach (object step in game.PressUntil(Buttons.DPadRight, () => ((MenuOption[])GameRunner.Field(game.Top, "menuOption"))[row].Selected() == 1)) yield return step;
            }
            foreach (object step in game.PressUntil(Buttons.A, () => game.Top is GameState)) yield return step;
            GameState host = (GameState)game.Top;

            // The second console: its own state manager and controller, finding and joining the game.
            GameRunner.ScriptedPad pad = new GameRunner.ScriptedPad();
            // The client manager is built on the same Game1 as the host.
            StateManager console = new StateManager(game.Game1);
            // The client's pad replaces the input service only while run executes. The finally
            // block restores the runner's controller so host frames still read the host's input,
            // even if the client throws.
            Action<Action> onClient = run =>
            {
                game.Game.Services.RemoveService(typeof(IInputInterface));
                game.Game.Services.AddService(typeof(IInputInterface), pad);
                try { run(); }
                finally
                {
                    game.Game.Services.RemoveService(typeof(IInputInterface));
                    game.Game.Services.AddService(typeof(IInputInterface), game.Controller);
                }
            };
            onClient(() =>
            {
                console.Initialize();
                console.Push(new FindGameState(console, NetworkSessionType.SystemLink));
            });
            // The client's top screen is the last entry of its state list.
            List<BaseState> screens = (List<BaseState>)GameRunner.Field(console, "stateList");
            Func<BaseState> clientTop = () => screens[screens.Count - 1];
            // Every client update gets the same GameTime: zero total time and a 1/60 second step.
            GameTime time = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
            int frame = 0;
            // The frame counter counts client updates, and the press schedules below use it.
            Action tick = () => { pad.Tick(); onClient(() => console.Update(time)); frame++; };
            foreach (object step in Both(tick, () => clientTop() is FindGameState && !(bool)GameRunner.Field(clientTop(), "searching")
                && GameRunner.Field(clientTop(), "sessions") != null)) yield return step;
            // The test expects exactly one session here, the host's.
            log["found"] = ((ICollection)GameRunner.Field(clientTop(), "sessions")).Count;
            // A is set on the client pad every 30th frame and is consumed by the next tick, until
            // the client reaches a table.
            foreach (object step in Both(tick, () => { if (frame % 30 == 0) pad.press = Buttons.A; return clientTop() is GameState; })) yield return step;
            GameState client = (GameState)clientTop();
            log["rules"] = Rules(host) + " / " + Rules(client);

            // Both consoles press A now and then: the host picks the game, then each checks or calls.
            foreach (object step in Both(tick, () =>
            {
                // Both consoles press A every 20th frame, but only until the host's showdown has
                // been recorded.
                if (!log.ContainsKey("host showdown") && frame % 20 == 0)
                {
                    game.Press(Buttons.A);
                    pad.press = Buttons.A;
                }
                // Each table's first showdown is recorded once, so the test can compare what the
                // two consoles showed.
                if (!log.ContainsKey("host showdown") && State(host) == Substate.SHOWDOWN) log["host showdown"] = Seats(host);
                if (!log.ContainsKey("client showdown") && State(client) == Substate.SHOWDOWN) log["client showdown"] = Seats(client);
                // The loop ends once each table has counted one hand and both are back at game
                // selection.
                return log.ContainsKey("host showdown") && host.handCount == 1 && client.handCount == 1 && State(host) == Substate.GAME_SELECT
                    && State(client) == Substate.GAME_SELECT;
            })) yield return step;
            log["host after"] = Seats(host);
            log["client after"] = Seats(client);
            // The host table itself is kept so the test can count seats and chips.
            log["host"] = host;

            // The inviter hosts a Player Match at stakes 3; accepting quits the hosted game, which
            // ends the session for the client too.
            NetworkSessionProperties table = new NetworkSessionProperties();
            // Index 2 is set to 3 and the other six to 0. The guest table's stakes are later read
            // back as 3.
            for (int i = 0; i < 7; i++)
                table[i] = i == 2 ? 3 : 0;
            // The player match is created with no private slots.
            NetworkSession inviter = NetworkSession.Create(NetworkSessionType.PlayerMatch, Gamer.SignedInGamers, Constants.MAX_PLAYER_COUNT, 0, table);
            try
            {
                int joined = 0;
                inviter.GamerJoined += (sender, e) => joined++;
                // The invite is checked immediately: the host's session should be disposed and the
                // top screen should be InviteState.
                NetworkSession.AcceptInvite(Gamer.SignedInGamers[PlayerIndex.One]);
                string invite = ((NetworkSession)GameRunner.Field(host, "session")).IsDisposed + " " + game.Top.GetType().Name;
                // This steps both consoles until the client has left its table and the host
                // console is at a new GameState.
                foreach (object step in Both(tick, () => !(clientTop() is GameState) && game.Top is GameState)) yield return step;
                GameState guest = (GameState)game.Top;
                // Update lets the inviter process the join, so the joined count includes the new
                // gamer.
                inviter.Update();
                // The guest is not the host and reads stakes 3. The test expects joined to be 2 at
                // this point.
                invite += ", joined " + joined + " " + ((NetworkSession)GameRunner.Field(guest, "session")).IsHost + " " + (int)guest.currentStakes;

                // In a trial the invite shows the purchase screen, and buying goes on to join.
                Guide.IsTrialMode = true;
                // With trial on, accepting the invite must stop at PurchaseMenuState first.
                // Turning trial off then lets it go on to a new table.
                NetworkSession.AcceptInvite(Gamer.SignedInGamers[PlayerIndex.One]);
                foreach (object step in game.Until(() => game.Top is PurchaseMenuState)) yield return step;
                Guide.IsTrialMode = false;
                foreach (object step in game.Until(() => game.Top is GameState)) yield return step;
                inviter.Update();
                // After the second join, the count rises to 3 and the top screen is a different
                // GameState object.
                invite += ", joined " + joined + " " + (game.Top != guest);

                // Signing out drops everything for the start screen.
                SignedInGamer.SignOut();
                // The screen recorded after sign-out is expected to be StartState.
                log["invite"] = invite + ", " + game.Top.GetType().Name;
            }
            finally
            {
                // The inviter session is disposed even when a step above throws.
                inviter.Dispose();
            }
        }

        [Fact]
        public void HostAndClientPlayAHandAndAgree()
        {
            Dictionary<string, object> log = seen.Value;
            Assert.Equal(0, log["none found"]);
            Assert.Equal(1, log["found"]);
            Assert.Equal("QUARTER EURO LIMIT DEALERS_CHOICE / QUARTER EURO LIMIT DEALERS_CHOICE", log["rules"]);
            // The two showdown snapshots must match string for string: seats, cash, winners, ranks
            // and cards.
            Assert.Equal(log["host showdown"], log["client showdown"]);
            Assert.Equal(log["host after"], log["client after"]);
            GameState host = (GameState)log["host"];
            Assert.Equal(2, host.players.Count(p => p != null));
            Assert.Contains(host.players, p => p != null && p.wonHand);
            // The total cash equals two buy-ins, so the hand moved chips only between the two
            // players.
            Assert.Equal(2 * host.buyInAmount, host.players.Where(p => p != null).Sum(p => p.Cash));
        }

        [Fact]
        public void AcceptedInviteQuitsTheGameAndJoinsTheInviter()
        {
            // The whole invite trace is compared at once, so any change in order or values fails
            // the test.
            Assert.Equal("True InviteState, joined 2 False 3, joined 3 True, StartState", seen.Value["invite"]);
        }
    }
}
