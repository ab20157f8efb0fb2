/*
 * Joins a network session from an accepted invite once the inherited storage and profile steps
 * finish. StateChange pops this state, then either pushes the purchase menu in trial mode or joins
 * the invited session for the stored gamer and pushes a GameState on it. If joining or building
 * the game state throws, it shows an error box when the guide is hidden, disposes any session it
 * got, and pops the state manager again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace PokerNight
{
    public class InviteState : StorageState
    {
        public InviteState(StateManager newParent, SignedInGamer newGamer) 
            : base(newParent, newGamer) { }

        protected override void StateChange()
        {
            parent.Pop();
            if (Guide.IsTrialMode)
            {
                parent.Push(new PurchaseMenuState(parent, gamer.PlayerIndex, true, gamer));
                return;
            }
            NetworkSession newSession = null;
            try
            {
                // JoinInvited takes a list of local gamers; only this state's gamer is passed.
                List<SignedInGamer> invitees = new List<SignedInGamer>(1);
                invitees.Add(gamer);
                newSession = NetworkSession.JoinInvited(invitees);
                parent.Push(new GameState(parent, newSession));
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
                if (newSession != null)
                    newSession.Dispose();
                parent.Pop();
            }
        }
    }
}
