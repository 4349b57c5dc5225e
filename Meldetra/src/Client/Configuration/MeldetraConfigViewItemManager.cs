using VideoOS.Platform.Client;
using Meldetra.Models.Views;

namespace Meldetra.Client.Configuration

{
	/// <summary>
	/// Builds a new configuration view on every request, since the host closes the one it showed before.
	/// </summary>
	public class MeldetraConfigViewItemManager : ViewItemManager
	{
		public MeldetraConfigViewItemManager() : base(nameof(MeldetraConfigViewItemManager))
		{
		}

		public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
		{
			return new MeldetraConfigView();
		}
	}
}
