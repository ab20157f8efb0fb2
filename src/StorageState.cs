/*
 * Runs the storage and profile checks before the main menu by chaining guide dialogs across
 * frames. Update opens a dialog when its flag is set and the guide is hidden. Each dialog's
 * callback either sets another flag for a later Update or calls Button_A_Pressed or
 * Button_B_Pressed. A starts the push transition, whose end calls StateChange to swap this state
 * for the main menu; B pops back. The state draws no options and has no cursor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    public class StorageState : BaseMenuState
    {
        /// <summary>
        /// Gamer whose storage and profile are being set up; the dialogs are shown on their
        /// controller.
        /// </summary>
        protected SignedInGamer gamer;
        /// <summary>
        /// Flags read by Update: load opens the device selector, savePrompt opens the no-storage
        /// dialog, and newProfile opens the create-save dialog.
        /// </summary>
        protected bool load;
        protected bool newProfile;
        protected bool savePrompt;
        protected StorageDevice device;

        public StorageState(StateManager newParent, SignedInGamer newGamer) 
            : base(newParent)
        {
            // Clears the profile before any load or create runs.
            profile.ClearProfile();
            device = null;
            // The value -1 disables cursor moves in the base menu handlers.
            currentMenu = -1;
            gamer = newGamer;
            newProfile = false;
            load = true;
            savePrompt = false;
            showCancel = false;
            showLogo = false;
            showShadows = false;
            SetPresence(GamerPresenceMode.ConfiguringSettings);
        }

        protected override void CreateMenu()
        {
            menuTitle = null;
            menuOption = new MenuOption[0];
        }

        /// <summary>
        /// If a connected device has a loadable save, the push transition starts. If it is
        /// connected but the load fails, the create-save dialog is queued. If there is no device or
        /// it was removed, the continue-without-saving dialog is queued.
        /// </summary>
        protected void DeviceSelected(System.IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);

            // Postpone async operations while loading save files or will lose signin connection
            if (device != null && device.IsConnected)
            {
                if (profile.LoadProfile(gamer, device))
                    Button_A_Pressed();
                else
                    newProfile = true;
            }
            else
                savePrompt = true;
        }
        protected void ProfileSelection(System.IAsyncResult result)
        {
            // Buttons are 0 create, 1 continue without saving and 2 cancel; a null result is
            // treated as cancel.
            int? option = Guide.EndShowMessageBox(result);
            if (option == 2 || option == null)
                Button_B_Pressed();
            else if (option == 0) // New profile
            {
                if (profile.NewProfile(gamer, device))
                    Button_A_Pressed();
                else
                    savePrompt = true;
            }
            else if (option == 1) // No save
            {
                // Passes a null device, as the continue path in SaveSelection does.
                profile.LoadProfile(gamer, null);
                Button_A_Pressed();
            }
        }
        protected void SaveSelection(System.IAsyncResult result)
        {
            // Button 0 is Yes (continue without saving) and 1 is No; a null result also counts as
            // No and backs out.
            int? option = Guide.EndShowMessageBox(result);
            if (option == 1 || option == null)
                Button_B_Pressed();
            else if (option == 0)
            {
                profile.LoadProfile(gamer, null);
                Button_A_Pressed();
            }
        }

        protected void GuestAbort(System.IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
            Button_B_Pressed();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Exceptions from the guide calls are swallowed; each flag is cleared only after its
            // call returns, so a call that throws leaves the flag set and it is retried on a later
            // frame.
            try
            {
                if (load)
                {
                    // Don't play as guest
                    if (gamer.IsGuest && !Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox(gamer.PlayerIndex, "Cannot Play As Guest",
                                                  "Guest accounts cannot be used to play Poker Night. Please sign in with a regular Silver or Gold account.",
                                                  new string[] { "Ok" }, 0, MessageBoxIcon.Alert, GuestAbort, null);
                        load = false;
                    }
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowStorageDeviceSelector(gamer.PlayerIndex, DeviceSelected, null);
                        load = false;
                    }
                }

                if (savePrompt && !Guide.IsVisible)
                {
                    Guide.BeginShowMessageBox(gamer.PlayerIndex, "No Storage Device",
                                                    "No storage device was selected or the device has been removed. Would you like to continue without saving?",
                                                    new string[] { "Yes", "No" }, 1, MessageBoxIcon.Alert, SaveSelection, null);
                    savePrompt = false;
                }
                if (newProfile && !Guide.IsVisible)
                {
                    Guide.BeginShowMessageBox(gamer.PlayerIndex, "No Save File Found", "No Poker Night save file was found for this profile. " +
                                                        "Would you like to create a new save file?",
                                                        new string[] { "Create new save file", "Continue without saving", "Cancel" }, 0, MessageBoxIcon.Alert, ProfileSelection, null);
                    newProfile = false;
                }
            }
            catch { }
        }

        protected override void StateChange()
        {
            parent.Pop();
            parent.Push(new MainMenuState(parent));
        }
    }
}
