using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Thermal
{
    /// <summary>
    /// Manager for one thermal view item; it owns a single view control.
    /// </summary>
    public class MeldetraThermalViewItemManager : ViewItemManager
    {
        private readonly MeldetraThermalView _viewItemUserControl;

        public MeldetraThermalViewItemManager() : base("MeldetraThermalViewItemManager")
        {
            // The control is created once and the same instance is returned every time.
            _viewItemUserControl = new MeldetraThermalView();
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
