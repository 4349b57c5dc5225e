using VideoOS.Platform.Client;
using Meldetra.Client.Views;
namespace Meldetra.Client.FireAndSmoke

{
    /// <summary>
    /// Builds one fire and smoke view and returns that same control on every request.
    /// </summary>
    public class MeldetraFireAndSmokeViewItemManager : ViewItemManager
	{
		
		private readonly MeldetraFireAndSmokeView _viewItemUserControl;
	
		public MeldetraFireAndSmokeViewItemManager() : base(nameof(MeldetraFireAndSmokeViewItemManager))
		{
			_viewItemUserControl = new MeldetraFireAndSmokeView();
		}

		public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
		{
			return _viewItemUserControl;
		}
		
	}
}
