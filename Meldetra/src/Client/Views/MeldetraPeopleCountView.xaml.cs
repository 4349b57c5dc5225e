/*
 * Shows live feeds for up to four cameras whose analytics include PEOPLECOUNT, and bookmarks
 * people-count events that the view model raises. The constructor takes the view model from
 * DataContext, subscribes to BookMarkEvent and collects the panels. Init adds viewers once, in
 * panel order. Close disposes the view model.
 */
using System.Collections.Generic;
using System.Linq;
using Meldetra.Client.ViewModels;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Models.Events;
using Meldetra.Utilities;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Views
{
    /// <summary>
    ///     Interaction logic for MeldetraPeopleCountView.xaml
    /// </summary>
    public partial class MeldetraPeopleCountView : ViewItemWpfUserControl
    {
        /// <summary>
        /// Number of panels that receive a feed. It is used as an index bound on _liveFeedPanels,
        /// so it must stay at most four.
        /// </summary>
        private const int NoOfLiveFeedPanels = 4;

        private readonly Dictionary<string, ImageViewerWpfControl> _cameraStatus;

        private readonly CameraSettings _cameraSettings;

        private readonly List<System.Windows.Controls.StackPanel> _liveFeedPanels;

        private ILogger Logger { get; }

        /// <summary>
        /// Prevents a second Init from adding the same viewers again.
        /// </summary>
        private bool _isInitializing = true;

        private MeldetraPeopleCountViewModel _viewModel;

        public MeldetraPeopleCountView()
        {
            // Has to run before DataContext and the feed panels are read below.
            InitializeComponent();
            Logger = LogManager.GetLogger(LoggerType.File);
            _viewModel = DataContext as MeldetraPeopleCountViewModel;
            _viewModel.BookMarkEvent += CreateBookMark;
            _cameraSettings = _viewModel.CameraSettings;
            _cameraStatus = new Dictionary<string, ImageViewerWpfControl>();
            _liveFeedPanels = new List<System.Windows.Controls.StackPanel>
            {
                cameraOneFeed,
                cameraTwoFeed,
                cameraThreeFeed,
                cameraFourFeed
            };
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
                    var meldetraHomeCameras = _cameraSettings.AnalyticsCameras.Where(c =>
                        c.AnalyticsEnabled.Contains("PEOPLECOUNT", System.StringComparer.OrdinalIgnoreCase)).ToList();
                    if (meldetraHomeCameras != null && meldetraHomeCameras.Count > 0)
                    {
                        // Example: three PEOPLECOUNT cameras give noOfCamera 3, leaving
                        // cameraFourFeed empty. Eight cameras give 4, so the last four are not
                        // shown.
                        var noOfCamera = meldetraHomeCameras.Count < NoOfLiveFeedPanels
                            ? meldetraHomeCameras.Count
                            : NoOfLiveFeedPanels;
                        for (var i = 0; i < noOfCamera; i++)
                            UIHelper.AddCamera(_liveFeedPanels[i], new ImageViewerWpfControl(), meldetraHomeCameras[i].FQID,
                                _cameraStatus);
                    }
                }

                // Reset whether or not any camera matched, so a later Init does nothing.
                _isInitializing = false;
                Logger.Log("Cameras added ");
            }
        }

        private void CreateBookMark(string cameraName, object eventObject)
        {
            // Matches on exact, case-sensitive name across every AnalyticsCameras entry, including
            // cameras without PEOPLECOUNT. If names repeat, the first one is bookmarked.
            if (_cameraSettings.AnalyticsCameras.Count > 0 &&
                _cameraSettings.AnalyticsCameras.Any(c => c.Name.Equals(cameraName)))
            {
                var peopleCountEvent = eventObject as PeopleCountEvent;
                var txt = $"People detected at {peopleCountEvent.DateTime}";
                UIHelper.CreateBookMark(_cameraSettings.AnalyticsCameras
                    .FirstOrDefault(c => c.Name.Equals(cameraName)), Logger, "Meldetra PEOPLECOUNT Event", txt);
            }
        }

        public override void Close()
        {
            // Disposes the view model obtained from DataContext in the constructor.
            _viewModel.Dispose();
        }

        public override bool ShowToolbar => false;
    }
}
