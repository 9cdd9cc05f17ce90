using System.Collections.Generic;
using System.ComponentModel;
using System.Media;
using static Lormevan.OXE.Abca.Abca;

namespace Lormevan.OXE
{
    public partial class OXELib
    {
        /// <summary>
        /// The telephony feature set is the only one the console shows.
        /// </summary>
        public int DisplayOrder => 0;

        /// <summary>
        /// Matches the key entries of HasFunctionKey against one function.
        /// </summary>
        private class KeyFunctionMatcher
        {
            public T_SBC_FI_FUNCTION keyFunction;

            public bool MatchesKeyFunction(KeyValuePair<SKeyInfo, int> entry)
            {
                return entry.Key.KeyFunction == keyFunction;
            }
        }

        /// <summary>
        /// Matches the ignored numbers (activeNumbers) against the text an auto-search would use.
        /// </summary>
        private class SearchCandidate
        {
            public string searchText;

            public bool Matches(string number)
            {
                return number == searchText;
            }
        }

        /// <summary>
        /// Handlers shared by every player: the call-waiting media plays in a loop once loaded.
        /// </summary>
        private sealed class CachedDelegates
        {
            public static readonly CachedDelegates Instance = new CachedDelegates();

            public void OnLoadComplete(object sender, AsyncCompletedEventArgs e)
            {
                if (e.Error == null)
                    ((SoundPlayer)sender).PlayLooping();
            }
        }
    }
}
