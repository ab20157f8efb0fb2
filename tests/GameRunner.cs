using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PokerNight.Tests
{
    /// <summary>
    /// Runs the real game (Game1 and its managers) with a script in place of the controller: the
    /// script is an iterator that yields once a frame and presses buttons through Press.
    /// </summary>
    public class GameRunner : GameComponent, IInputInterface
    {
        GamePadState current, last;
        Buttons? pressed;
        IEnumerator script;
        Exception failure;

        GameRunner(Game game) : base(game) { }

        /// <summary>
        /// Starts the game with its storage folder under a new temporary directory, runs the script
        /// to its end (or the frame limit) and rethrows what the script threw.
        /// </summary>
        public static void Run(Func<GameRunner, IEnumerable> script, string dataHome = null, int maxFrames = 3600)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome ?? Directory.CreateTempSubdirectory().FullName);
            using (Game1 game = new Game1())
            {
                GameRunner runner = new GameRunner(game);
                runner.script = script(runner).GetEnumerator();
                int frames = 0;
                runner.frame = () => { if (++frames > maxFrames) throw new TimeoutException("script stuck at " + runner.Top); };
                game.Components.Add(runner);
                game.Run();
                if (runner.failure != null)
                    throw new Exception("script failed", runner.failure);
            }
        }

        Action frame;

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
            pressed = button;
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
            Game.Services.AddService(typeof(IInputInterface), this);
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            last = current;
            current = pressed.HasValue ? new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, pressed.Value) : new GamePadState();
            pressed = null;
            try
            {
                frame();
                if (!script.MoveNext())
                    Game.Exit();
            }
            catch (Exception e)
            {
                failure = e;
                Game.Exit();
            }
        }

        public GamePadState GetCurrentGamePadState(PlayerIndex index) { return index == PlayerIndex.One ? current : new GamePadState(); }
        public GamePadState GetLastGamePadState(PlayerIndex index) { return index == PlayerIndex.One ? last : new GamePadState(); }
        public KeyboardState GetCurrentKeyboardState() { return new KeyboardState(); }
        public KeyboardState GetLastKeyboardState() { return new KeyboardState(); }
        public MouseState GetCurrentMouseState() { return new MouseState(); }
        public MouseState GetLastMouseState() { return new MouseState(); }
        public int ConnectedControllers() { return 1; }
    }
}
