using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Loittering

{
    /// <summary>
    /// Builds a new loitering view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraLoitteringViewItemManager : ViewItemManager
    {
        public MeldetraLoitteringViewItemManager() : base(nameof(MeldetraLoitteringViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraLoitteringView();
        }
    }
}
