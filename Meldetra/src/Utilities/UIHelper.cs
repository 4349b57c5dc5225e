/*
 * Static helpers for the plugin's WPF views on the VideoOS platform. One places a live image
 * viewer for a camera into a panel and records it by panel name. The other creates a bookmark on a
 * camera around the current live or playback time.
 */
using Meldetra.Logger;
using Meldetra.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;

namespace Meldetra.Utilities
{
    public static class UIHelper
    {
        /// <summary>
        /// Replaces whatever the panel holds with the viewer, sizes it to the panel's current
        /// ActualWidth and ActualHeight, configures it, and calls Initialize before Connect. The
        /// dictionary is keyed by container.Name and is only ever added to, so a panel that already
        /// has an entry keeps its first viewer.
        /// </summary>
        public static void AddCamera(StackPanel container, ImageViewerWpfControl imageViewerControl, FQID camera, Dictionary<string, ImageViewerWpfControl> _cameraStatus)
        {
            container.Children.Clear();
            container.Children.Add(imageViewerControl);
            imageViewerControl.Width = (int)container.ActualWidth;
            imageViewerControl.Height = (int)container.ActualHeight;
            imageViewerControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            imageViewerControl.VerticalAlignment = VerticalAlignment.Stretch;
            imageViewerControl.CameraFQID = camera;
            imageViewerControl.EnableVisibleHeader = true;
            // The live indicator is enabled only when the client runs in live mode.
            imageViewerControl.EnableVisibleLiveIndicator = EnvironmentManager.Instance.Mode == VideoOS.Platform.Mode.ClientLive;
            imageViewerControl.EnableMousePtzEmbeddedHandler = true;
            imageViewerControl.MaintainImageAspectRatio = true;
            imageViewerControl.EnableVisibleTimestamp = true;
            imageViewerControl.AdaptiveStreaming = true;
            imageViewerControl.EnableDigitalZoom = true;
            imageViewerControl.ShowImageViewer = true;
            imageViewerControl.Initialize();
            imageViewerControl.Connect();

            if (!_cameraStatus.ContainsKey(container.Name))
            {
                _cameraStatus.Add(container.Name, imageViewerControl);
            }
        }

        public static void CreateBookMark(Camera cameraToFocus,ILogger logger,string header, string description)
        {
            VideoOS.Platform.FQID cameraFQID = cameraToFocus.FQID;

            if (null == cameraFQID)
            {
                return;
            }

            // Servers reporting type XPE get a log entry and no bookmark.
            if (cameraFQID.ServerId.ServerType == "XPE")
            {
                logger.Log("Bookmark is not supported in Enterprise version ");
                return;
            }
            DateTime currentcameratime = DateTime.Now;
            var bookmarkHeader = string.IsNullOrEmpty(header) ? "Meldetra Event" : header;
            var bookmarkDescription = string.IsNullOrEmpty(description) ? "This event is generated from Meldetra plugin" : description;

            // In playback mode the Smart Client is asked for its current playback time. If it
            // answers, that time replaces DateTime.Now.
            if (EnvironmentManager.Instance.Mode == VideoOS.Platform.Mode.ClientPlayback)
            {
                Collection<object> playbackResult = VideoOS.Platform.EnvironmentManager.Instance.SendMessage(
                    new VideoOS.Platform.Messaging.Message("SmartClient.GetCurrentPlaybackTimeRequest"));
                if (playbackResult.Count > 0)
                {
                    currentcameratime = (DateTime)playbackResult[0];
                }
            }

            // The bookmark spans 5 seconds on either side of the chosen time. For 12:00:10 it
            // begins at 12:00:05, triggers at 12:00:10 and ends at 12:00:15, with no reference
            // string.
            BookmarkService.Instance.BookmarkCreate(cameraFQID, currentcameratime.AddSeconds(-5), currentcameratime, currentcameratime.AddSeconds(5), null, bookmarkHeader, bookmarkDescription);
        }
    }
}
