using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SpeedViolation
{
    /// <summary>
    /// Manager for one speed violation view item; it builds a new view control on every request.
    /// </summary>
    public class MeldetraSpeedViolationViewItemManager : ViewItemManager
    {
        public MeldetraSpeedViolationViewItemManager() : base("MeldetraSpeedViolationViewItemManager")
        {
        }

        /// <summary>
        /// Returns the WPF UserControl shown for the view item.
        /// </summary>
        /// <returns>The UserControl for the view item.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraSpeedViolationView();
        }
    }
}
