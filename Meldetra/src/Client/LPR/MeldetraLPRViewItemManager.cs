using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.LPR
{
    /// <summary>
    /// Creates a new view control each time one is asked for.
    /// </summary>
    public class MeldetraLPRViewItemManager : ViewItemManager
    {
        public MeldetraLPRViewItemManager()
            : base("MeldetraLPRViewItemManager")
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraLPRView();
        }
    }
}
