using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Intruder

{
    /// <summary>
    /// Builds one intruder view and returns that same instance every time.
    /// </summary>
    public class MeldetraIntruderViewItemManager : ViewItemManager
    {

        private readonly MeldetraIntruderView _viewItemUserControl;

        public MeldetraIntruderViewItemManager() : base(nameof(MeldetraIntruderViewItemManager))
        {
            _viewItemUserControl = new MeldetraIntruderView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
