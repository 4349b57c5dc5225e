using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleClassification
{
    /// <summary>
    /// Manager for one vehicle classification view item; it builds a new view control on every request.
    /// </summary>
    public class MeldetraVehicleClassificationViewItemManager : ViewItemManager
    {
        public MeldetraVehicleClassificationViewItemManager() : base("MeldetraVehicleClassificationViewItemManager")
        {
        }

        /// <summary>
        /// Returns the WPF UserControl shown for the view item.
        /// </summary>
        /// <returns>The UserControl for the view item.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraVehicleClassificationView();
        }
    }
}
