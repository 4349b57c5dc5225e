using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SocialDistance
{
    /// <summary>
    /// Manager for one social distance view item; it builds a new view control on every request.
    /// </summary>
    public class MeldetraSocialDistanceViewItemManager : ViewItemManager
    {
        public MeldetraSocialDistanceViewItemManager() : base("MeldetraSocialDistanceViewItemManager")
        {
        }

        /// <summary>
        /// Returns the WPF UserControl shown for the view item.
        /// </summary>
        /// <returns>The UserControl for the view item.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraSocialDistanceView();
        }
    }
}
