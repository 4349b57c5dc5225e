using VideoOS.Platform.Client;
using Meldetra.Client.Views;
namespace Meldetra.Client.FireAndSmoke

{
    /// <summary>
    /// Builds a new fire and smoke view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraFireAndSmokeViewItemManager : ViewItemManager
	{
		public MeldetraFireAndSmokeViewItemManager() : base(nameof(MeldetraFireAndSmokeViewItemManager))
		{
		}

		public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
		{
			return new MeldetraFireAndSmokeView();
		}
		
	}
}
