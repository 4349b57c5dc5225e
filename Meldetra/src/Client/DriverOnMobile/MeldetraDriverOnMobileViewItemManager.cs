using VideoOS.Platform.Client;

namespace Meldetra.Client.DriverOnMobile
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraDriverOnMobileViewItemManager").
    /// </summary>
    public class MeldetraDriverOnMobileViewItemManager : ViewItemManager
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraDriverOnMobileViewItemManager"/> class.
        /// </summary>
        public MeldetraDriverOnMobileViewItemManager()
            : base("MeldetraDriverOnMobileViewItemManager")
        {
        }

        #endregion

        #region ViewItemManager method overrides

        /// <summary>
        /// Customize settings...
        /// </summary>
        /// <returns></returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new Views.MeldetraDriverOnMobileView();
        }

        #endregion
    }
}
