using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleCount
{
    /// <summary>
    /// Manager for one vehicle count view item; it builds a new view control on every request.
    /// </summary>
    public class MeldetraVehicleCountViewItemManager : ViewItemManager
    {
        public MeldetraVehicleCountViewItemManager() : base("MeldetraVehicleCountViewItemManager")
        {
        }

        /// <summary>
        /// Returns the WPF UserControl shown for the view item.
        /// </summary>
        /// <returns>The UserControl for the view item.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraVehicleCountView();
        }
    }
}
