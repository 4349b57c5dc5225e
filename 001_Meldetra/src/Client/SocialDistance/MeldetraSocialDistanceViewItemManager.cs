using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SocialDistance
{
    /// <summary>
    /// Manager for one social distance view item; it owns one view control.
    /// </summary>
    public class MeldetraSocialDistanceViewItemManager : ViewItemManager
    {
        private readonly MeldetraSocialDistanceView _viewItemUserControl;

        public MeldetraSocialDistanceViewItemManager() : base("MeldetraSocialDistanceViewItemManager")
        {
            // The control is created once and the same instance is handed back each time.
            _viewItemUserControl = new MeldetraSocialDistanceView();
        }

        /// <summary>
        /// Returns the WPF UserControl shown for the view item.
        /// </summary>
        /// <returns>The UserControl for the view item.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
