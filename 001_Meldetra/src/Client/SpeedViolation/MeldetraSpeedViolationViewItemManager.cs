using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SpeedViolation
{
    /// <summary>
    /// Manager for one speed violation view item; it holds one view control.
    /// </summary>
    public class MeldetraSpeedViolationViewItemManager : ViewItemManager
    {
        private readonly MeldetraSpeedViolationView _viewItemUserControl;

        public MeldetraSpeedViolationViewItemManager() : base("MeldetraSpeedViolationViewItemManager")
        {
            // The control is built once and returned on every request.
            _viewItemUserControl = new MeldetraSpeedViolationView();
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
