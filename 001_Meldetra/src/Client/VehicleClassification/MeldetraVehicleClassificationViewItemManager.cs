using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleClassification
{
    /// <summary>
    /// Manager for one vehicle classification view item; it holds one view control.
    /// </summary>
    public class MeldetraVehicleClassificationViewItemManager : ViewItemManager
    {
        private readonly MeldetraVehicleClassificationView _viewItemUserControl;

        public MeldetraVehicleClassificationViewItemManager() : base("MeldetraVehicleClassificationViewItemManager")
        {
            // The control is created once with the manager and returned on every request.
            _viewItemUserControl = new MeldetraVehicleClassificationView();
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
