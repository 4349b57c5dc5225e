using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.ObjectDetection

{
    /// <summary>
    /// Builds a new object-detection view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraObjectDetectionViewItemManager : ViewItemManager
    {
        public MeldetraObjectDetectionViewItemManager() : base(nameof(MeldetraObjectDetectionViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraObjectDetectionView();
        }
    }
}
