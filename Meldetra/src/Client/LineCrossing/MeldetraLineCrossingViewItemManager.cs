using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.LineCrossing

{
    /// <summary>
    /// Builds a new line-crossing view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraLineCrossingViewItemManager : ViewItemManager
    {
        public MeldetraLineCrossingViewItemManager() : base(nameof(MeldetraLineCrossingViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraLineCrossingView();
        }
    }
}
