/*
 * Fills up to four live-feed panels with cameras whose analytics list includes driver-on-mobile
 * detection, and bookmarks the matching camera whenever the view model raises BookMarkEvent. Setup
 * happens in two steps. The constructor binds to the view model found in DataContext and keeps its
 * CameraSettings. Init places the viewers, and a flag makes sure this happens only once. Close
 * hands cleanup to the view model's Dispose.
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
using MessageBox = System.Windows.MessageBox;

namespace Meldetra.Client.Views
{
    public partial class MeldetraDriverOnMobileView : ViewItemWpfUserControl
    {
        private bool _isInitializing = true;
        private const int NoOfLiveFeedPanels = 4;
        /// <summary>
        /// File logger, created in the constructor and passed to UIHelper for bookmark creation.
        /// </summary>
        private ILogger Logger { get; }
        private readonly Dictionary<string, ImageViewerWpfControl> _cameraStatus;
        private readonly CameraSettings _cameraSettings;
        private readonly List<StackPanel> _liveFeedPanels;
        private MeldetraDriverOnMobileViewModel _viewModel;

        public MeldetraDriverOnMobileView()
        {
            // Must come before the DataContext read and the panel list, because both need the
            // loaded XAML.
            InitializeComponent();
            Logger = LogManager.GetLogger(LoggerType.File);
            _viewModel = DataContext as MeldetraDriverOnMobileViewModel;
            // From here on, every BookMarkEvent from the view model calls CreateBookMark below
            // with a camera name and an event object.
            _viewModel.BookMarkEvent += CreateBookMark;
            _cameraSettings = _viewModel.CameraSettings;
            _cameraStatus = new Dictionary<string, ImageViewerWpfControl>();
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
                // Both null checks and the count check must pass. Otherwise no viewer is created,
                // but the method still finishes and clears the flag.
                if (_cameraSettings != null && _cameraSettings.AnalyticsCameras != null && _cameraSettings.AnalyticsCameras.Count > 0)
                {
                    // Keeps a camera only if one of its AnalyticsEnabled entries equals
                    // "DRIVERONMOBILE" ignoring case; partial matches are not accepted.
                    var driveronmobileAnalyticsEnabledCameras = _cameraSettings.AnalyticsCameras
                            .Where(c => c.AnalyticsEnabled.Contains("DRIVERONMOBILE", System.StringComparer.OrdinalIgnoreCase)).ToList();

                    if (driveronmobileAnalyticsEnabledCameras != null && driveronmobileAnalyticsEnabledCameras.Count > 0)
                    {
                        // The smaller of the match count and four. For example, 3 matches fill
                        // panels one to three, and 5 matches fill all four.
                        int noOfCamerasToWatch = driveronmobileAnalyticsEnabledCameras.Count < NoOfLiveFeedPanels ? driveronmobileAnalyticsEnabledCameras.Count : NoOfLiveFeedPanels;
                        for (int index = 0; index < noOfCamerasToWatch; index++)
                        {
                            UIHelper.AddCamera(_liveFeedPanels[index], new ImageViewerWpfControl(), driveronmobileAnalyticsEnabledCameras[index].FQID, _cameraStatus);
                        }
                    }
                }
                _isInitializing = false;
                Logger.Log($"Cameras added ");
            }
        }

        /// <summary>
        /// Runs only when the named camera exists in the settings. It creates one bookmark titled
        /// "Meldetra DRIVERONMOBILE Event", and the description carries the event's DateTime.
        /// </summary>
        private void CreateBookMark(string cameraName, object eventObject)
        {
            if (_cameraSettings.AnalyticsCameras.Count > 0 && _cameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(cameraName)))
            {
                var driveronmobileEvent = eventObject as DriverOnMobileEvent;
                string bookmarkDescription = $"Driver was on mobile at {driveronmobileEvent.DateTime}";
                UIHelper.CreateBookMark(_cameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(cameraName)),
                    Logger,
                    "Meldetra DRIVERONMOBILE Event",
                    bookmarkDescription);
            }
        }

        public override void Close()
        {
            _viewModel.Dispose();
        }

        public override bool ShowToolbar => false;
    }
}
