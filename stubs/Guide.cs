// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.Guide: the game stays in trial mode, the
// marketplace buys nothing, a message box is written to the console and answered at once with its focus
// button, and the storage device selector hands back the storage device at once.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public static class Guide
    {
        /// <summary>
        /// True only while a callback runs for the answered box or selector.
        /// </summary>
        public static bool IsVisible { get; private set; }

        static bool isTrialMode = true;

        /// <summary>
        /// Nothing in the game sets this; only a test may.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static void ShowSignIn(int paneCount, bool onlineOnly) { }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton,
            MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine(icon + ": " + title + ": " + text + " [" + string.Join(" | ", buttons) + "]");
            return Answer(focusButton, callback, state);
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return BeginShowMessageBox(title, text, buttons, focusButton, icon, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedResult)result).Result;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Answer(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Result;
        }

        static IAsyncResult Answer(object answer, AsyncCallback callback, object state)
        {
            IsVisible = true;
            try
            {
                return CompletedResult.Complete(answer, callback, state);
            }
            finally
            {
                IsVisible = false;
            }
        }
    }

    /// <summary>
    /// An operation that finished as it began; its callback runs at once.
    /// </summary>
    internal class CompletedResult : IAsyncResult
    {
        internal object Result;

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }

        internal static IAsyncResult Complete(object result, AsyncCallback callback, object state)
        {
            CompletedResult completed = new CompletedResult();
            completed.Result = result;
            completed.AsyncState = state;
            if (callback != null)
                callback(completed);
            return completed;
        }
    }
}
