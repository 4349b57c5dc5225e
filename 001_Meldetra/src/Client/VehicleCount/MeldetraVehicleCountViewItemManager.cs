using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleCount
{
    /// <summary>
    /// Manager for one vehicle count view item; it owns a single view control created with it.
    /// </summary>
    public class MeldetraVehicleCountViewItemManager : ViewItemManager
    {
        private readonly MeldetraVehicleCountView _viewItemUserControl;

        public MeldetraVehicleCountViewItemManager() : base("MeldetraVehicleCountViewItemManager")
        {
            // One control is built per manager and handed back on every request.
            _viewItemUserControl = new MeldetraVehicleCountView();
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
