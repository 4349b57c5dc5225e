using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.FR

{
    /// <summary>
    /// Builds one FR view and returns that same instance every time.
    /// </summary>
    public class MeldetraFRViewItemManager : ViewItemManager
	{
		
		private readonly MeldetraFRView _viewItemUserControl;
	
		public MeldetraFRViewItemManager() : base(nameof(MeldetraFRViewItemManager))
		{
			_viewItemUserControl = new MeldetraFRView();
		}

		public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
		{
			return _viewItemUserControl;
		}
	}
}
