using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Meldetra.Client.ViewModels;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Views
{
    /// <summary>
    /// Live feeds of the social distance monitoring cameras and the recent social distance monitoring events.
    /// </summary>
    public partial class MeldetraSocialDistanceView : ViewItemWpfUserControl
    {
        /// <summary>
        /// Maximum number of live feed panels supported on the view.
        /// </summary>
        private const int NoOfLiveFeedPanels = 4;

        private readonly Dictionary<string, ImageViewerWpfControl> _cameraStatus;

        private readonly CameraSettings _cameraSettings;

        private readonly List<StackPanel> _liveFeedPanels;

        private MeldetraSocialDistanceViewModel _viewModel;

        private ILogger Logger { get; }

        /// <summary>
        /// Cleared after the first Init, so later calls do not add the cameras again.
        /// </summary>
        private bool _isInitializing = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeldetraSocialDistanceView()
        {
            InitializeComponent();
            Logger = LogManager.GetLogger(LoggerType.File);

            // The view model is the DataContext created by InitializeComponent.
            _viewModel = DataContext as MeldetraSocialDistanceViewModel;
            _viewModel.BookMarkEvent += CreateBookMark;

            _cameraSettings = _viewModel.CameraSettings;
            _cameraStatus = new Dictionary<string, ImageViewerWpfControl>();
            _liveFeedPanels = new List<StackPanel> { cameraOneFeed, cameraTwoFeed, cameraThreeFeed, cameraFourFeed };
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        public override void Init() => AddCamerasToView();

        /// <summary>
        /// Sets cameras on the view for which social distance monitoring is enabled, at most one per panel.
        /// </summary>
        private void AddCamerasToView()
        {
            if (_isInitializing)
            {
                if (_cameraSettings != null)
                {
                    if (_cameraSettings.AnalyticsCameras != null && _cameraSettings.AnalyticsCameras.Count > 0)
                    {
                        List<Camera> cameras =
                            _cameraSettings.AnalyticsCameras.Where(c => c.AnalyticsEnabled.Contains("SOCIALDISTANCEMONITORING", StringComparer.OrdinalIgnoreCase))
                                .ToList();
                        if (cameras != null && cameras.Count > 0)
                        {
                            for (int i = 0, count = cameras.Count < NoOfLiveFeedPanels ? cameras.Count : NoOfLiveFeedPanels;
                                i < count;
                                i++)
                            {
                                UIHelper.AddCamera(_liveFeedPanels[i], new ImageViewerWpfControl(), cameras[i].FQID, _cameraStatus);
                            }
                        }
                    }
                }

                _isInitializing = false;

                Logger.Log("Cameras added ");
            }
        }

        /// <summary>
        /// Creates a bookmark for a social distance monitoring event on the camera it came from.
        /// </summary>
        /// <param name="cameraName">Name of the camera for which the event occurred.</param>
        /// <param name="eventObject">The SocialDistanceEvent that occurred.</param>
        private void CreateBookMark(string cameraName, object eventObject)
        {
            if (_cameraSettings.AnalyticsCameras.Count > 0 && _cameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(cameraName)))
            {
                var analyticsEvent = eventObject as SocialDistanceEvent;

                string description = $"Social distance violation at {analyticsEvent.DateTime}";
                UIHelper.CreateBookMark(_cameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(cameraName)),
                    Logger, "Meldetra SOCIALDISTANCEMONITORING Event", description);
            }
        }

        /// <summary>
        /// Custom property to hide/show the tool bar.
        /// </summary>
        public override void Close()
        {
            _viewModel.Dispose();
        }

        public override bool ShowToolbar => false;
    }
}
