using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.RedLightViolation
{
    /// <summary>
    /// Creates a new red-light violation view each time one is asked for.
    /// </summary>
    public class MeldetraRedLightViolationViewItemManager : ViewItemManager
    {
        public MeldetraRedLightViolationViewItemManager() : base(nameof(MeldetraRedLightViolationViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraRedLightViolationView();
        }

    }
}
