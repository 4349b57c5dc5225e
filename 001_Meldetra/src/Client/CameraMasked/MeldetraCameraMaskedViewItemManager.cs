using VideoOS.Platform.Client;

namespace Meldetra.Client.CameraMasked
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraCameraMaskedViewItemManager").
    /// </summary>
    public class MeldetraCameraMaskedViewItemManager : ViewItemManager
    {
        /// <summary>
        /// One user control per manager, returned again on every request.
        /// </summary>
        private readonly Views.MeldetraCameraMaskedView _viewItemUserControl;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCameraMaskedViewItemManager"/> class.
        /// </summary>
        public MeldetraCameraMaskedViewItemManager()
            : base("MeldetraCameraMaskedViewItemManager")
        {
            // The view is constructed eagerly along with the manager.
            _viewItemUserControl = new Views.MeldetraCameraMaskedView();
        }

        #endregion

        #region ViewItemManager method overrides

        /// <summary>
        /// Customize settings...
        /// </summary>
        /// <returns></returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            // The same instance is returned on every call.
            return _viewItemUserControl;
        }

        #endregion
    }
}
