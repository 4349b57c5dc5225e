// Stands in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog (only the members Meldetra's
// reports view calls), showing System.Windows.Forms.FolderBrowserDialog instead.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>Asks the user for a folder.</summary>
    public class VistaFolderBrowserDialog
    {
        /// <summary>The chosen folder; set before showing to start there.</summary>
        public string SelectedPath { get; set; }

        /// <summary>Shows the dialog; true when a folder was chosen with OK.</summary>
        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(SelectedPath))
                {
                    dialog.SelectedPath = SelectedPath;
                }
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
