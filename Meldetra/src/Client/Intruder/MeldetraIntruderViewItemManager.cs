using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Intruder

{
    /// <summary>
    /// Builds a new intruder view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraIntruderViewItemManager : ViewItemManager
    {
        public MeldetraIntruderViewItemManager() : base(nameof(MeldetraIntruderViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraIntruderView();
        }
    }
}
