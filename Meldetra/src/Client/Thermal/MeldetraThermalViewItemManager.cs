using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Thermal
{
    /// <summary>
    /// Manager for one thermal view item; it builds a new view control on every request.
    /// </summary>
    public class MeldetraThermalViewItemManager : ViewItemManager
    {
        public MeldetraThermalViewItemManager() : base("MeldetraThermalViewItemManager")
        {
        }

        /// <summary>
        /// Returns the WPF UserControl shown for the view item.
        /// </summary>
        /// <returns>The UserControl for the view item.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraThermalView();
        }
    }
}
