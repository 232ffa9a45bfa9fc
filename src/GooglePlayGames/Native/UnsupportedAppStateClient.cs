/*
 * Implements the app-state client so that both loading and updating state throw a
 * NotImplementedException carrying the message supplied at construction.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.Native
{
    internal class UnsupportedAppStateClient : AppStateClient
    {
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message) {
            mMessage = Misc.CheckNotNull(message);
        }

        /// <summary>
        /// The listener is never invoked; callers receive the exception instead of any loaded
        /// state.
        /// </summary>
        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }
    }
}
