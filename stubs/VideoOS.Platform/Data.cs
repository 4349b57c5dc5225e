// Stands in for the Smart Client's VideoOS.Platform SDK (host stand-in, no video, no management server).
using System;
using System.Diagnostics;

namespace VideoOS.Platform.Data
{
    /// <summary>
    /// Bookmarks on recorded video; there is no server, so a bookmark is only traced.
    /// </summary>
    public class BookmarkService
    {
        public static BookmarkService Instance { get; } = new BookmarkService();

        private BookmarkService()
        {
        }

        /// <summary>
        /// Writes one line to Trace.
        /// </summary>
        public void BookmarkCreate(FQID fqid, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description)
        {
            Trace.WriteLine("Bookmark " + header + " at " + timeTrigged.ToString("o") + " (" + timeBegin.ToString("o") + " to " + timeEnd.ToString("o") + "): " + description);
        }
    }
}
