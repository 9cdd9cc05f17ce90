using EldaNix.Rainbow.Interfaces;
using System;
using System.Collections.Generic;

namespace EldaNix.Rainbow.Events
{
    // Arguments of the RainbowHandler events.

    public class RainbowOutputEventArgs : EventArgs
    {
        /// <summary>
        /// Output is the text of a log line or of a login error.
        /// </summary>
        public RainbowOutputEventArgs(string output) { Output = output; }
        public string Output { get; }
    }

    public class RainbowReadyEventArgs : EventArgs
    {
        /// <summary>
        /// RainbowHandler raises true with empty details after sign-in, and false with "Logged out"
        /// when a signed-in session stops.
        /// </summary>
        public RainbowReadyEventArgs(bool isReady, string details) { IsReady = isReady; Details = details; }
        public bool IsReady { get; }
        public string Details { get; }
    }

    public class RainbowPresenceEventArgs : EventArgs
    {
        public RainbowPresenceEventArgs(IRainbowPresence presence) { Presence = presence; }
        public IRainbowPresence Presence { get; }
    }

    public class RainbowMessageEventArgs : EventArgs
    {
        public RainbowMessageEventArgs(IRainbowMessage message) { Message = message; }
        public IRainbowMessage Message { get; }
    }

    public class RainbowUserTypingEventArgs : EventArgs
    {
        public RainbowUserTypingEventArgs(IRainbowUserTyping userTyping) { UserTyping = userTyping; }
        public IRainbowUserTyping UserTyping { get; }
    }

    public class RainbowContactsEventArgs : EventArgs
    {
        /// <summary>
        /// The list is held as given, not copied.
        /// </summary>
        public RainbowContactsEventArgs(List<IRainbowContact> contacts) { Contacts = contacts; }
        public List<IRainbowContact> Contacts { get; }
    }

    public class RainbowConversationsEventArgs : EventArgs
    {
        public RainbowConversationsEventArgs(List<IRainbowConversation> conversations) { Conversations = conversations; }
        public List<IRainbowConversation> Conversations { get; }
    }

    public class RainbowFavoritesEventArgs : EventArgs
    {
        public RainbowFavoritesEventArgs(List<IRainbowFavorite> favorites) { Favorites = favorites; }
        public List<IRainbowFavorite> Favorites { get; }
    }

    public class RainbowSearchResponseEventArgs : EventArgs
    {
        /// <summary>
        /// Response is never null from RainbowHandler.Search; a failed or timed-out search gives
        /// empty lists.
        /// </summary>
        public RainbowSearchResponseEventArgs(IRainbowContactSearchResponse response) { Response = response; }
        public IRainbowContactSearchResponse Response { get; }
    }
}
