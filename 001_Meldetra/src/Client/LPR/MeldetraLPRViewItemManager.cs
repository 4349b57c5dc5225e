using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.LPR
{
    /// <summary>
    /// Creates one view control up front and returns that same instance each time one is asked for.
    /// </summary>
    public class MeldetraLPRViewItemManager : ViewItemManager
    {
        private readonly MeldetraLPRView _viewItemUserControl;
        public MeldetraLPRViewItemManager()
            : base("MeldetraLPRViewItemManager")
        {
            _viewItemUserControl = new MeldetraLPRView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
