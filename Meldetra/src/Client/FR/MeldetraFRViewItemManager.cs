using Meldetra.Client.Views;
using VideoOS.Platform.Client;

namespace Meldetra.Client.FR

{
    /// <summary>
    /// Builds a new FR view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraFRViewItemManager : ViewItemManager
	{
		public MeldetraFRViewItemManager() : base(nameof(MeldetraFRViewItemManager))
		{
		}

		public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
		{
			return new MeldetraFRView();
		}
	}
}
