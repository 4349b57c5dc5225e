using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.LineCrossing

{
    /// <summary>
    /// Builds one line-crossing view and returns that same control on every request.
    /// </summary>
    public class MeldetraLineCrossingViewItemManager : ViewItemManager
    {

        private readonly MeldetraLineCrossingView _viewItemUserControl;

        public MeldetraLineCrossingViewItemManager() : base(nameof(MeldetraLineCrossingViewItemManager))
        {
            _viewItemUserControl = new MeldetraLineCrossingView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
