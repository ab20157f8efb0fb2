using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PokerNight.Tests
{
    /// <summary>
    /// Runs the real game (Game1 and its managers) with a script in place of the controller: the
    /// script is an iterator that yields once a frame and presses buttons through Press.
    /// </summary>
    public class GameRunner : GameComponent
    {
        /// <summary>Player one's controller, which the script presses.</summary>
        public ScriptedPad Controller = new ScriptedPad();
        IEnumerator script;
        Exception failure;
        int frames, maxFrames;
        AutoResetEvent done = new AutoResetEvent(false);
        static GameRunner running;

        GameRunner(Game game) : base(game) { }

        /// <summary>
        /// Runs the script in the game, with the storage folder under a new temporary directory,
        /// to its end (or the frame limit) and rethrows what the script threw. MonoGame runs one
        /// game a process, so the first call starts the game on a thread of its own and later
        /// scripts begin with a sign-out, which sends the game back to its start screen.
        /// </summary>
        public static void Run(Func<GameRunner, IEnumerable> script, string dataHome = null, int maxFrames = 3600)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome ?? Directory.CreateTempSubdirectory().FullName);
            bool restart = running != null;
            if (!restart)
            {
                AutoResetEvent started = new AutoResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    Game1 game = new Game1();
                    running = new GameRunner(game);
                    game.Components.Add(running);
                    started.Set();
                    game.Run();
                });
                thread.IsBackground = true;
                thread.Start();
                started.WaitOne();
            }
            running.failure = null;
            running.frames = 0;
            running.maxFrames = maxFrames;
            running.script = (restart ? Restart(script(running)) : script(running)).GetEnumerator();
            if (!running.done.WaitOne(TimeSpan.FromSeconds(maxFrames / 10 + 60)))
                throw new TimeoutException("the game stopped");
            if (running.failure != null)
                throw new Exception("script failed", running.failure);
        }

        static IEnumerable Restart(IEnumerable script)
        {
            // The stand-in's hosted sessions outlive the screens that held them.
            ((List<NetworkSession>)typeof(NetworkSession).GetField("hosts", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            SignedInGamer.SignOut();
            foreach (object step in script)
                yield return step;
        }

        /// <summary>The game itself.</summary>
        public Game1 Game1 { get { return (Game1)Game; } }

        /// <summary>The screen on top of the state manager's stack.</summary>
        public BaseState Top
        {
            get
            {
                foreach (IGameComponent component in Game.Components)
                    if (component is StateManager)
                    {
                        List<BaseState> states = (List<BaseState>)Field(component, "stateList");
                        return states.Count == 0 ? null : states[states.Count - 1];
                    }
                return null;
            }
        }

        /// <summary>Reads a private field of one of the game's objects.</summary>
        public static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Holds a button down for one frame.</summary>
        public void Press(Buttons button)
        {
            Controller.press = button;
        }

        /// <summary>Moves down the top menu until the entry is selected.</summary>
        public IEnumerable Select(int entry)
        {
            while ((int)Field(Top, "currentMenu") != entry)
            {
                Press(Buttons.DPadDown);
                yield return null;
                yield return null;
            }
        }

        /// <summary>Waits, a frame at a time, until the condition holds.</summary>
        public IEnumerable Until(Func<bool> condition)
        {
            while (!condition())
                yield return null;
        }

        /// <summary>
        /// Presses a button until the condition holds, again every second and a half, since a
        /// screen ignores buttons while it moves in.
        /// </summary>
        public IEnumerable PressUntil(Buttons button, Func<bool> condition)
        {
            for (int frame = 0; !condition(); frame++)
            {
                if (frame % 90 == 0)
                    Press(button);
                yield return null;
            }
        }

        public override void Initialize()
        {
            // Every screen made from now on reads this script as its controller.
            Game.Services.RemoveService(typeof(IInputInterface));
            Game.Services.AddService(typeof(IInputInterface), Controller);
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            Controller.Tick();
            if (script == null)
                return;
            try
            {
                if (++frames > maxFrames)
                    throw new TimeoutException("script stuck at " + Top);
                if (script.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                failure = e;
            }
            script = null;
            done.Set();
        }

        /// <summary>A controller for player one whose button is held for one frame at a time.</summary>
        public class ScriptedPad : IInputInterface
        {
            public Buttons? press;
            GamePadState current, last;
            public void Tick() { last = current; current = press.HasValue ? new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, press.Value) : new GamePadState(); press = null; }
            public GamePadState GetCurrentGamePadState(PlayerIndex index) { return index == PlayerIndex.One ? current : new GamePadState(); }
            public GamePadState GetLastGamePadState(PlayerIndex index) { return index == PlayerIndex.One ? last : new GamePadState(); }
            public KeyboardState GetCurrentKeyboardState() { return new KeyboardState(); }
            public KeyboardState GetLastKeyboardState() { return new KeyboardState(); }
            public MouseState GetCurrentMouseState() { return new MouseState(); }
            public MouseState GetLastMouseState() { return new MouseState(); }
            public int ConnectedControllers() { return 1; }
        }
    }
}
