/*
 * Configuration view that keeps the view model's SelectedAnalyticsTypeFromConfig in step with a
 * multi-select ListBox. At construction it gets the view model from the XAML DataContext and marks
 * the types already configured as selected. After that, every selection change replaces the view
 * model's list with the current selection.
 */
using Meldetra.Client.ViewModels;
using System.Linq;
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
            SelectConfiguredAnalyticsTypes();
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
        /// Selects the configured types in the ListBox. Each added item raises SelectionChanged,
        /// which rewrites the view model's list, so the list is copied first.
        /// </summary>
        private void SelectConfiguredAnalyticsTypes()
        {
            var configuredTypes = _viewModel.SelectedAnalyticsTypeFromConfig.ToList();
            foreach (string item in AvailableAnalyticsType.Items)
            {
                // Only types that are both offered in the ListBox and configured get selected.
                // Configured values missing from the ListBox drop out of the view model as soon as
                // any item is selected.
                if (configuredTypes.Contains(item))
                {
                    AvailableAnalyticsType.SelectedItems.Add(item);
                }
            }
        }

        private void AvailableAnalyticsType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing and then refilling leaves the list as an exact copy of the current
            // selection, with no leftovers from earlier selections.
            _viewModel.SelectedAnalyticsTypeFromConfig.Clear();
            foreach (string item in AvailableAnalyticsType.SelectedItems)
            {
                _viewModel.SelectedAnalyticsTypeFromConfig.Add(item);
            }
        }
    }
}
