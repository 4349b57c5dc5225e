using System.Windows.Controls;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Views
{
    /// <summary>
    /// Description for MeldetraReportsView.
    /// </summary>
    public partial class MeldetraReportsView : ViewItemWpfUserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MeldetraReportsView() => InitializeComponent();
    }
}
