using VideoOS.Platform.Client;

namespace Meldetra.Client.Crowding
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraCrowdingViewItemManager").
    /// </summary>
    internal class MeldetraCrowdingViewItemManager : ViewItemManager
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCrowdingViewItemManager"/> class.
        /// </summary>
        public MeldetraCrowdingViewItemManager()
            : base("MeldetraCrowdingViewItemManager")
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
            return new Views.MeldetraCrowdingView();
        }

        #endregion
    }
}
