using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.RedLightViolation
{
    /// <summary>
    /// Creates one red-light violation view in the constructor and returns that same control every
    /// time one is asked for.
    /// </summary>
    public class MeldetraRedLightViolationViewItemManager : ViewItemManager
    {
        private readonly MeldetraRedLightViolationView _viewItemUserControl;

        public MeldetraRedLightViolationViewItemManager() : base(nameof(MeldetraRedLightViolationViewItemManager))
        {
            _viewItemUserControl = new MeldetraRedLightViolationView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }

    }
}
