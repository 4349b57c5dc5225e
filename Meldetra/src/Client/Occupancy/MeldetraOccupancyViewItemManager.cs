using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Occupancy

{
    /// <summary>
    /// Builds a new occupancy view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraOccupancyViewItemManager : ViewItemManager
    {
        public MeldetraOccupancyViewItemManager() : base(nameof(MeldetraOccupancyViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraOccupancyView();
        }
    }
}
