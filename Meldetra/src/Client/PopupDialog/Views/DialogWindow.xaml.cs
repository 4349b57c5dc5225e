using System.Windows;

namespace Meldetra.Client.PopupDialog.Views
{
    /// <summary>
    /// Modal popup showing an edge device and its cameras; DialogService sets an
    /// EdgeDeviceDetailsViewModel as the DataContext.
    /// </summary>
    public partial class DialogWindow : Window
    {
        public DialogWindow()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
