/*
 * Shows one edge device's details in a modal dialog. A new window gets a view model wrapping the
 * device as its data context, and the call returns once the window closes.
 */
using Meldetra.Client.PopupDialog.ViewModels;
using Meldetra.Client.PopupDialog.Views;
using Meldetra.Models;

namespace Meldetra.Client.PopupDialog
{
    public static class DialogService
    {
        public static void OpenDialog(EdgeDevice edgeDevice)
        {
            DialogWindow dialogWindow = new DialogWindow();
            EdgeDeviceDetailsViewModel edgeDeviceDetailsViewModel = new EdgeDeviceDetailsViewModel(edgeDevice);
            dialogWindow.DataContext = edgeDeviceDetailsViewModel;
            dialogWindow.ShowDialog();
        }
    }
}
