using VideoOS.Platform.Client;
using Meldetra.Models.Views;

namespace Meldetra.Client.Configuration

{
	/// <summary>
	/// Builds one configuration view and returns that same control on every request.
	/// </summary>
	public class MeldetraConfigViewItemManager : ViewItemManager
	{
		
		private readonly MeldetraConfigView _viewItemUserControl;
	
		public MeldetraConfigViewItemManager() : base(nameof(MeldetraConfigViewItemManager))
		{
			_viewItemUserControl = new MeldetraConfigView();
		}

		public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
		{
			return _viewItemUserControl;
		}
	}
}
