using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Reports

{
    /// <summary>
    /// Builds a new reports view on every request.
    /// </summary>
    public class MeldetraReportsViewItemManager : ViewItemManager
    {
        public MeldetraReportsViewItemManager() : base(nameof(MeldetraReportsViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraReportsView();
        }
    }
}
