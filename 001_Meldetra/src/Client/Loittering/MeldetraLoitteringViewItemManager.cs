using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Loittering

{
    /// <summary>
    /// Builds one loitering view and returns that same instance every time.
    /// </summary>
    public class MeldetraLoitteringViewItemManager : ViewItemManager
    {

        private readonly MeldetraLoitteringView _viewItemUserControl;

        public MeldetraLoitteringViewItemManager() : base(nameof(MeldetraLoitteringViewItemManager))
        {
            _viewItemUserControl = new MeldetraLoitteringView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
