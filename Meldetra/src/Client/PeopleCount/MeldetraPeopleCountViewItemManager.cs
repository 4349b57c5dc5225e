using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.PeopleCount

{
    /// <summary>
    /// Builds a new people-count view on every request, since the host closes the one it showed before.
    /// </summary>
    public class MeldetraPeopleCountViewItemManager : ViewItemManager
    {
        public MeldetraPeopleCountViewItemManager() : base(nameof(MeldetraPeopleCountViewItemManager))
        {
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new MeldetraPeopleCountView();
        }
    }
}
