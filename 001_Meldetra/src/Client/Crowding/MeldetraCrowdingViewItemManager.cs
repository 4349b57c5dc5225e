using VideoOS.Platform.Client;

namespace Meldetra.Client.Crowding
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraCrowdingViewItemManager").
    /// </summary>
    internal class MeldetraCrowdingViewItemManager : ViewItemManager
    {
        /// <summary>
        /// A single user control per manager, handed out again on each request.
        /// </summary>
        private readonly Views.MeldetraCrowdingView _viewItemUserControl;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCrowdingViewItemManager"/> class.
        /// </summary>
        public MeldetraCrowdingViewItemManager()
            : base("MeldetraCrowdingViewItemManager")
        {
            // The view is created as soon as the manager is constructed.
            _viewItemUserControl = new Views.MeldetraCrowdingView();
        }

        #endregion

        #region ViewItemManager method overrides

        /// <summary>
        /// Customize settings...
        /// </summary>
        /// <returns></returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            // Returns the cached instance, not a new control, on every call.
            return _viewItemUserControl;
        }

        #endregion
    }
}
