using Meldetra.Client.ViewModels;
using System.Windows.Controls;
using VideoOS.Platform.Client;

namespace Meldetra.Models.Views
{
    /// <summary>
    /// Interaction logic for MeldetraConfigView.xaml
    /// </summary>
    public partial class MeldetraConfigView
    {

        #region Fields
        private readonly MeldetraConfigViewModel _viewModel;
        #endregion Fields
        public MeldetraConfigView()
        {
            InitializeComponent();
            _viewModel = this.DataContext as MeldetraConfigViewModel;
        }

        #region Public Methods

        public override void Init()
        {
        }

        public override void Close()
        {
           
        }

        #endregion Public Methods

        public override bool ShowToolbar => false;

        /// <summary>
        /// Rebuilds the view model's list from every selected item on each change, so it always
        /// mirrors the ListBox, in its selection order.
        /// </summary>
        private void AvailableAnalyticsType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SelectedAnalyticsTypeFromConfig.Clear();
            // The cast assumes the ListBox items are strings.
            foreach (string item in AvailableAnalyticsType.SelectedItems)
            {
                _viewModel.SelectedAnalyticsTypeFromConfig.Add(item);
            }
        }
    }
}
