/*
 * Keeps a stack of game screens in which only the top one is updated and drawn each frame. Push
 * and Pop switch screens and call EnterState on whichever becomes the top, while sign-out and
 * accepted invites discard the stack and rebuild it. An empty stack is the quit signal: Exit
 * clears it and the next Update stops the music and exits the game.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace PokerNight
{
    public class StateManager : DrawableGameComponent
    {
        private List<BaseState> stateList;
        private IGraphicsDeviceService graphics;
        private IInputInterface input;
        private IAudioInterface audio;
        private IAssetInterface asset;
        private ITextInterface text;
        private IProfileInterface profile;

        public StateManager(Game game) :
            base(game){ }

        public override void Initialize()
        {
            graphics = (IGraphicsDeviceService)Game.Services.GetService(typeof(IGraphicsDeviceService));
            input = (IInputInterface)Game.Services.GetService(typeof(IInputInterface));
            audio = (IAudioInterface)Game.Services.GetService(typeof(IAudioInterface));
            asset = (IAssetInterface)Game.Services.GetService(typeof(IAssetInterface));
            text = (ITextInterface)Game.Services.GetService(typeof(ITextInterface));
            profile = (IProfileInterface)Game.Services.GetService(typeof(IProfileInterface));

            // The stack starts with just the start screen; it is added directly, so EnterState is
            // not called for it.
            stateList = new List<BaseState>();
            stateList.Add(new StartState(this));

            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            base.Initialize();
        }

        public void AllowInvites()
        {
            // An accepted invite then runs NSInviteAccepted, which replaces all screens.
            NetworkSession.InviteAccepted +=new EventHandler<InviteAcceptedEventArgs>(NSInviteAccepted);
        }

        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            stateList.Clear();

            //Switch everything to the StartState.
            stateList.Add(new StartState(this));
        }

        void NSInviteAccepted(object sender, InviteAcceptedEventArgs e)
        {
            // A running game gets QuitGame before its screen is discarded; the select screen then
            // sits under the invite screen, which is pushed so it receives EnterState.
            if (stateList[stateList.Count - 1] is GameState)
            {
                ((GameState)stateList[stateList.Count - 1]).QuitGame();
            }

            stateList.Clear();

            //Switch everything to the SelectState.
            stateList.Add(new SelectState(this));

            Push(new InviteState(this, e.Gamer));
        }

        public override void Update(GameTime gameTime)
        {
            // An empty stack ends the game; returning avoids indexing an empty list.
            if (stateList.Count == 0)
            {
                audio.StopMusic();
                Game.Exit();
                return;
            }

            stateList[stateList.Count - 1].Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (stateList.Count != 0)
            {
                stateList[stateList.Count - 1].Draw();
                base.Draw(gameTime);
            }
        }

        public void Exit()
        {
            stateList.Clear();
        }

        public void Push(BaseState newState)
        {
            stateList.Add(newState);
            stateList[stateList.Count - 1].EnterState();
        }

        /// <summary>
        /// Disposes the removed screen and re-enters the one beneath; needs at least two screens,
        /// since the last line reads the new top.
        /// </summary>
        public void Pop()
        {
            BaseState popped = stateList[stateList.Count - 1];
            stateList.RemoveAt(stateList.Count - 1);
            popped.Dispose();

            stateList[stateList.Count - 1].EnterState();
        }
    }
}
