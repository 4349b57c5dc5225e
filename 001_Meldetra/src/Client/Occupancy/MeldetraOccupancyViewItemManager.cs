using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Occupancy

{
    /// <summary>
    /// Builds one occupancy view and returns that same instance every time.
    /// </summary>
    public class MeldetraOccupancyViewItemManager : ViewItemManager
    {

        private readonly MeldetraOccupancyView _viewItemUserControl;

        public MeldetraOccupancyViewItemManager() : base(nameof(MeldetraOccupancyViewItemManager))
        {
            _viewItemUserControl = new MeldetraOccupancyView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
