using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.ObjectDetection

{
    /// <summary>
    /// Builds one object-detection view and returns that same control on every request.
    /// </summary>
    public class MeldetraObjectDetectionViewItemManager : ViewItemManager
    {

        private readonly MeldetraObjectDetectionView _viewItemUserControl;

        public MeldetraObjectDetectionViewItemManager() : base(nameof(MeldetraObjectDetectionViewItemManager))
        {
            _viewItemUserControl = new MeldetraObjectDetectionView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
