using Meldetra.Client.Views;
using VideoOS.Platform.Client;
namespace Meldetra.Client.PeopleCount

{
    /// <summary>
    /// Builds one people-count view and returns that same instance on every request.
    /// </summary>
    public class MeldetraPeopleCountViewItemManager : ViewItemManager
    {

        private readonly MeldetraPeopleCountView _viewItemUserControl;

        public MeldetraPeopleCountViewItemManager() : base(nameof(MeldetraPeopleCountViewItemManager))
        {
            _viewItemUserControl = new MeldetraPeopleCountView();
        }

        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return _viewItemUserControl;
        }
    }
}
