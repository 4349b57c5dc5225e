using VideoOS.Platform.Client;

namespace Meldetra.Client.CameraMasked
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraCameraMaskedViewItemManager").
    /// </summary>
    public class MeldetraCameraMaskedViewItemManager : ViewItemManager
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCameraMaskedViewItemManager"/> class.
        /// </summary>
        public MeldetraCameraMaskedViewItemManager()
            : base("MeldetraCameraMaskedViewItemManager")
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
            return new Views.MeldetraCameraMaskedView();
        }

        #endregion
    }
}
