using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Reports

{
    /// <summary>
    /// Builds the reports view once and hands the same control back on every request, so each
    /// manager owns exactly one view.
    /// </summary>
    public class MeldetraReportsViewItemManager : ViewItemManager
    {

        private readonly MeldetraReportsView _viewItemUserControl;

        public MeldetraReportsViewItemManager() : base(nameof(MeldetraReportsViewItemManager))
        {
            _viewItemUserControl = new MeldetraReportsView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            // Returns the instance created in the constructor rather than a new one.
            return _viewItemUserControl;
        }
    }
}
