using System;
using System.Collections;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PokerNight.Tests
{
    /// <summary>
    /// The real state manager, driven by a scripted controller from the loading screen to the main
    /// menu and into the screens that the game and network tests do not open, and back. Each
    /// screen leaves depth writes on for what is drawn after it.
    /// </summary>
    public class ScreenTests
    {
        static void AssertDepthWrites(GameRunner game, object screen)
        {
            Assert.True(game.Game.GraphicsDevice.DepthStencilState.DepthBufferWriteEnable, screen.ToString());
        }

        /// <summary>Picks a menu entry, checks the screen it opens, then goes back with B.</summary>
        static IEnumerable Visit(GameRunner game, int entry, Type screen, params Buttons[] paging)
        {
            BaseState menu = game.Top;
            foreach (object step in game.Select(entry)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, () => screen.IsInstanceOfType(game.Top))) yield return step;
            BaseState opened = game.Top;
            yield return null;
            AssertDepthWrites(game, opened);
            foreach (Buttons button in paging)
            {
                int page = (int)GameRunner.Field(opened, "currentMenu");
                foreach (object step in game.PressUntil(button, () => (int)GameRunner.Field(opened, "currentMenu") != page)) yield return step;
            }
            foreach (object step in game.PressUntil(Buttons.B, () => game.Top == menu)) yield return step;
        }

        static IEnumerable Script(GameRunner game)
        {
            foreach (object step in game.Until(() => game.Top is SelectState)) yield return step;
            yield return null;
            AssertDepthWrites(game, game.Top);
            TitleState title = new TitleState((StateManager)GameRunner.Field(game.Top, "parent"));
            title.Draw();
            AssertDepthWrites(game, title);
            foreach (object step in game.PressUntil(Buttons.Start, () => game.Top is MainMenuState)) yield return step;
            yield return null;
            AssertDepthWrites(game, game.Top);

            foreach (object step in Visit(game, 0, typeof(CreateGameState))) yield return step;
            foreach (object step in Visit(game, 2, typeof(StatMenuState))) yield return step;
            foreach (object step in Visit(game, 4, typeof(CreditsState))) yield return step;
            // In trial, Buy / Exit and every network game open the purchase screen.
            foreach (object step in Visit(game, 5, typeof(PurchaseMenuState))) yield return step;
            foreach (object step in game.Select(1)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, () => game.Top is NetworkMenuState)) yield return step;
            foreach (object step in Visit(game, 0, typeof(PurchaseMenuState))) yield return step;
            foreach (object step in game.PressUntil(Buttons.B, () => game.Top is MainMenuState)) yield return step;

            foreach (object step in game.Select(3)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, () => game.Top is InstructionMenuState)) yield return step;
            foreach (object step in Visit(game, 0, typeof(BasicsState), Buttons.DPadDown)) yield return step;
            foreach (object step in Visit(game, 1, typeof(HandsState), Buttons.DPadDown)) yield return step;
            foreach (object step in Visit(game, 2, typeof(RulesState), Buttons.DPadDown)) yield return step;
            foreach (object step in game.PressUntil(Buttons.B, () => game.Top is MainMenuState)) yield return step;

            // Change Player leaves the main menu for the start of the sign-in.
            foreach (object step in game.PressUntil(Buttons.B, () => game.Top is SelectState)) yield return step;
        }

        [Fact]
        public void MainMenuScreensOpenAndGoBack()
        {
            GameRunner.Run(Script);
        }
    }
}
