/*
 * Live view that shows up to four cameras whose enabled analytics include CAMERAMASKED, and turns
 * camera-masked notifications from its view model into bookmarks. The constructor gets the view
 * model from the XAML DataContext, hooks CreateBookMark to its BookMarkEvent and reads its camera
 * settings. Init then fills the feed panels once, and Close disposes the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Meldetra.Client.ViewModels;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Views
{
    /// <summary>
    /// Interaction logic for MeldetraCameraMaskedView.xaml
    /// </summary>
    public partial class MeldetraCameraMaskedView
    {
        /// <summary>
        /// Matches the four StackPanels listed in the constructor; cameras beyond this count are
        /// not shown.
        /// </summary>
        private const int NoOfLiveFeedPanels = 4;
        /// <summary>
        /// Guards AddCamerasToView so that a repeated Init does not add the same cameras a second
        /// time.
        /// </summary>
        private bool _isInitializing = true;
        private readonly Dictionary<string, ImageViewerWpfControl> _cameraStatus;
        private readonly CameraSettings _cameraSettings;
        private readonly List<StackPanel> _liveFeedPanels;
        private MeldetraCameraMaskedViewModel _viewModel;
        private ILogger Logger { get; }
        public MeldetraCameraMaskedView()
        {
            InitializeComponent();
            Logger = LogManager.GetLogger(LoggerType.File);
            // The view model comes from the DataContext set in XAML, so it must already exist when
            // the event handler below is attached.
            _viewModel = this.DataContext as MeldetraCameraMaskedViewModel;
            _viewModel.BookMarkEvent += CreateBookMark;
            _cameraSettings = _viewModel.CameraSettings;
            _cameraStatus = new Dictionary<string, ImageViewerWpfControl>();
            _liveFeedPanels = new List<StackPanel> { cameraOneFeed, cameraTwoFeed, cameraThreeFeed, cameraFourFeed };
        }

        public override void Init()
        {
            AddCamerasToView();
        }

        private void AddCamerasToView()
        {
            if (_isInitializing)
            {
                if (_cameraSettings != null && _cameraSettings.AnalyticsCameras != null &&
                    _cameraSettings.AnalyticsCameras.Count > 0)
                {
                    // The match ignores case, so a camera whose enabled list holds "cameramasked"
                    // is still selected.
                    var selectedCamera = _cameraSettings.AnalyticsCameras.Where(c =>
                        c.AnalyticsEnabled.Contains(AnalyticsTypes.CAMERAMASKED,
                            StringComparer.OrdinalIgnoreCase)).ToList();
                    if (selectedCamera != null && selectedCamera.Count > 0)
                    {
                        // Six matching cameras give a count of 4, and two give 2; panels and
                        // cameras are paired by index.
                        int count = selectedCamera.Count < NoOfLiveFeedPanels ? selectedCamera.Count : NoOfLiveFeedPanels;
                        for (int i = 0; i < count; i++)
                        {
                            UIHelper.AddCamera(_liveFeedPanels[i], new ImageViewerWpfControl(), selectedCamera[i].FQID, _cameraStatus);
                        }
                    }
                }

                // Set even when no camera matched, so a later Init does not retry.
                _isInitializing = false;
                Logger.Log($"Cameras added ");
            }
        }

        private void CreateBookMark(string cameraName, object eventObject)
        {
            // Only events for a camera known by that exact, case-sensitive name become bookmarks,
            // and the first camera with that name is used.
            if (_cameraSettings.AnalyticsCameras.Count > 0 &&
                _cameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(cameraName)))
            {
                var tempEvent = eventObject as CameraMaskedEvent;
                var eventType = AnalyticsTypes.CAMERAMASKED;
                var description = $"Camera masked at {tempEvent.DateTime}";
                UIHelper.CreateBookMark(_cameraSettings.AnalyticsCameras.FirstOrDefault(c => c.Name.Equals(cameraName)),
                    Logger, $"Meldetra {eventType} Event", description);
            }
        }

        public override void Close()
        {
            _viewModel.Dispose();
        }

        public override bool ShowToolbar => false;
    }
}
