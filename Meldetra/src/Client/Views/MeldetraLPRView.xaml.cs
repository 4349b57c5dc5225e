/*
 * Shows live video for up to four LPR cameras and bookmarks each plate read. The constructor wires
 * the XAML-created view model's BookMarkEvent and takes its CameraSettings. Init then fills the
 * panels once. Close disposes the view model.
 */
using Meldetra.Client.ViewModels;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Views
{
    /// <summary>
    /// Live feeds of the LPR cameras and the recently read plates.
    /// </summary>
    public partial class MeldetraLPRView : ViewItemWpfUserControl
    {
        /// <summary>
        /// Cleared at the end of the first AddCamerasToView, so repeated Init calls add no cameras.
        /// </summary>
        private bool _isInitializing = true;
        private const int NoOfLiveFeedPanels = 4;
        private ILogger Logger { get; }
        /// <summary>
        /// Passed to UIHelper.AddCamera along with each panel and viewer.
        /// </summary>
        private readonly Dictionary<string, ImageViewerWpfControl> _cameraStatus;
        private readonly CameraSettings _cameraSettings;
        private readonly List<StackPanel> _liveFeedPanels;
        private MeldetraLPRViewModel _viewModel;
        public MeldetraLPRView()
        {
            // Must run first, because the DataContext and the four feed panels below are created
            // by the XAML.
            InitializeComponent();
            Logger = LogManager.GetLogger(LoggerType.File);
            // The view model is the DataContext created by InitializeComponent.
            _viewModel = DataContext as MeldetraLPRViewModel;
            _viewModel.BookMarkEvent += CreateBookMark;
            _cameraSettings = _viewModel.CameraSettings;
            _cameraStatus = new Dictionary<string, ImageViewerWpfControl>();
            // The list order maps camera index to panel: index 0 fills cameraOneFeed, index 3
            // fills cameraFourFeed.
            _liveFeedPanels = new List<StackPanel>() { cameraOneFeed, cameraTwoFeed, cameraThreeFeed, cameraFourFeed };
        }

        public override void Init()
        {
            AddCamerasToView();
        }

        private void AddCamerasToView()
        {
            if (_isInitializing)
            {
                if (_cameraSettings != null && _cameraSettings.AnalyticsCameras != null && _cameraSettings.AnalyticsCameras.Count > 0)
                {
                    // Keeps cameras whose AnalyticsEnabled list contains "LPR" in any letter case,
                    // in settings order.
                    var lprAnalyticsEnabledCameras = _cameraSettings.AnalyticsCameras
                            .Where(c => c.AnalyticsEnabled.Contains("LPR", System.StringComparer.OrdinalIgnoreCase)).ToList();

                    if (lprAnalyticsEnabledCameras != null && lprAnalyticsEnabledCameras.Count > 0)
                    {
                        // At most one camera per panel; further cameras get no feed.
                        int noOfCamerasToWatch = lprAnalyticsEnabledCameras.Count < NoOfLiveFeedPanels ? lprAnalyticsEnabledCameras.Count : NoOfLiveFeedPanels;
                        for (int index = 0; index < noOfCamerasToWatch; index++)
                        {
                            // With six LPR cameras only the first four get viewers; with two, only
                            // the first two panels are filled.
                            UIHelper.AddCamera(_liveFeedPanels[index], new ImageViewerWpfControl(), lprAnalyticsEnabledCameras[index].FQID, _cameraStatus);
                        }
                    }
                }
                // Cleared even when no camera qualified, so a later Init does not retry.
                _isInitializing = false;
                Logger.Log($"Cameras added ");
            }
        }

        /// <summary>
        /// Handler for the view model's BookMarkEvent, raised for each new plate. Cameras not in
        /// the settings list are ignored.
        /// </summary>
        private void CreateBookMark(string cameraName, object eventObject)
        {
            if (_cameraSettings.AnalyticsCameras.Count > 0 && _cameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(cameraName)))
            {
                var lprEvent = eventObject as LPREvent;
                // The description holds the plate and the stored event time, for example "Vehicle
                // X at" followed by that time.
                string bookmarkDescription = $"Vehicle {lprEvent.VehicleNumber} at {lprEvent.DateTime}";
                UIHelper.CreateBookMark(_cameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(cameraName)),
                    Logger,
                    "Meldetra LPR Event",
                    bookmarkDescription);
            }
        }

        /// <summary>
        /// Disposes the view model when the host closes the item.
        /// </summary>
        public override void Close()
        {
            _viewModel.Dispose();
        }

        /// <summary>
        /// Hides the host toolbar for this view item.
        /// </summary>
        public override bool ShowToolbar => false;
    }
}
