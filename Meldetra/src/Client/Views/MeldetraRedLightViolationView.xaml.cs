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
    /// Description for MeldetraRedLightViolationView.
    /// </summary>
    public partial class MeldetraRedLightViolationView: ViewItemWpfUserControl
    {
        /// <summary>
        /// Maximum number of live feed panels supported on the view.
        /// </summary>
        private const int NoOfLiveFeedPanels = 4;

        /// <summary>
        /// Holds the image viewer controls created against the feed.
        /// </summary>
        private readonly Dictionary<string, ImageViewerWpfControl> _cameraStatus;

        /// <summary>
        /// Holds the settings of Analytics cameras configured for the Meldetra plugin.
        /// </summary>
        private readonly CameraSettings _cameraSettings;

        /// <summary>
        /// List of panels that holds the below.
        ///  1. Label that holds camera name.
        ///  2. Holds an ImageViewerWpfControl that streams live feed from the camera.
        ///  3. Contains a capture button that captures the frame.
        /// </summary>
        private readonly List<StackPanel> _liveFeedPanels;

        /// <summary>
        /// View model bound to the view.
        /// </summary>
        private MeldetraRedLightViolationViewModel _viewModel;

        /// <summary>
        /// Instance that implements the <see cref="ILogger"/> interface that calls into the logger library.
        /// </summary>
        private ILogger Logger { get; }
        
        /// <summary>
        /// Gets or sets a flag that determines if the plugin is initializing.
        /// </summary>
        private bool _isInitializing = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeldetraRedLightViolationView()
        {
            InitializeComponent();
            Logger = LogManager.GetLogger(LoggerType.File);

            // The view model comes from the DataContext declared in the XAML, so
            // InitializeComponent must run first; before it, DataContext is still null.
            _viewModel = DataContext as MeldetraRedLightViolationViewModel;
            // The handler is attached once per view instance, so each BookMarkEvent raised by this
            // view model leads to one bookmark attempt.
            _viewModel.BookMarkEvent += CreateBookMark;

            _cameraSettings = _viewModel.CameraSettings;
            _cameraStatus = new Dictionary<string, ImageViewerWpfControl>();
            // Panel order sets which camera lands where: index 0 is top-left, 1 top-right, 2
            // bottom-left, 3 bottom-right.
            _liveFeedPanels = new List<StackPanel> { cameraOneFeed, cameraTwoFeed, cameraThreeFeed, cameraFourFeed };
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        public override void Init() => AddCamerasToView();

        /// <summary>
        /// Sets cameras on the view for which red light violation detection is enabled.
        /// </summary>
        private void AddCamerasToView()
        {
            // Init may be called again on the same instance; this flag makes later calls skip
            // adding cameras, so no second viewer is put into a panel.
            if (_isInitializing)
            {
                if (_cameraSettings != null)
                {
                    if (_cameraSettings.AnalyticsCameras != null && _cameraSettings.AnalyticsCameras.Count > 0)
                    {
                        // A camera qualifies when its AnalyticsEnabled entries include "RLVD" in
                        // any letter case.
                        List<Camera> cameras =
                            _cameraSettings.AnalyticsCameras.Where(c => c.AnalyticsEnabled.Contains("RLVD", StringComparer.OrdinalIgnoreCase))
                                .ToList();
                        if (cameras != null && cameras.Count > 0)
                        {
                            // Only the first min(cameras.Count, NoOfLiveFeedPanels) matching
                            // cameras get a panel; with six RLVD cameras, cameras five and six are
                            // not shown.
                            for (int i = 0, count = cameras.Count < NoOfLiveFeedPanels ? cameras.Count : NoOfLiveFeedPanels;
                                i < count;
                                i++)
                            {
                                UIHelper.AddCamera(_liveFeedPanels[i], new ImageViewerWpfControl(), cameras[i].FQID, _cameraStatus);
                            }
                        }
                    }
                }
                
                // The flag is cleared even when no cameras were found, so an empty camera list is
                // not retried on a later Init.
                _isInitializing = false;
                
                Logger.Log("Cameras added ");
            }
        }
        
        /// <summary>
        /// Method to create bookmark for Red light violation event.
        /// </summary>
        /// <param name="cameraName">Name of the camera for which the event occurred.</param>
        /// <param name="eventObject">Actual red light violation event object.</param>
        private void CreateBookMark(string cameraName, object eventObject)
        {
            // The camera name must match a configured analytics camera exactly and
            // case-sensitively; events for any other camera create no bookmark.
            if (_cameraSettings.AnalyticsCameras.Count > 0 && _cameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(cameraName)))
            {
                var lpnEvent = eventObject as RedLightViolationEvent;

                string description = $"Red light vilation at {lpnEvent.DateTime}";
                // When several configured cameras share the name, the bookmark goes to the first
                // of them.
                UIHelper.CreateBookMark(_cameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(cameraName)),
                    Logger, "Meldetra RLVD Event", description);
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
