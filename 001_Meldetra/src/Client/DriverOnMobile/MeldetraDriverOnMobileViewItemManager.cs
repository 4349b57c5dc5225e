using VideoOS.Platform.Client;

namespace Meldetra.Client.DriverOnMobile
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraDriverOnMobileViewItemManager").
    /// </summary>
    public class MeldetraDriverOnMobileViewItemManager : ViewItemManager
    {
        /// <summary>
        /// One user control per manager; every call to GenerateViewItemWpfUserControl returns this
        /// same instance.
        /// </summary>
        private readonly Views.MeldetraDriverOnMobileView _viewItemUserControl;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraDriverOnMobileViewItemManager"/> class.
        /// </summary>
        public MeldetraDriverOnMobileViewItemManager()
            : base("MeldetraDriverOnMobileViewItemManager")
        {
            // The view is built eagerly when the manager is constructed, before the Smart Client
            // asks for it.
            _viewItemUserControl = new Views.MeldetraDriverOnMobileView();
        }

        #endregion

        #region ViewItemManager method overrides

        /// <summary>
        /// Customize settings...
        /// </summary>
        /// <returns></returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            // Returns the cached control rather than a new one, so the control must tolerate being
            // shown again after being removed.
            return _viewItemUserControl;
        }

        #endregion
    }
}
