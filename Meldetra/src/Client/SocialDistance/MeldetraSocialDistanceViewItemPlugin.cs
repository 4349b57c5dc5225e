using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SocialDistance
{
    /// <summary>
    /// Each ViewItemPlugin declares a class that implements ViewItemManager.
    /// This manager manages the Live/Playback UI for the view item.
    /// </summary>
    public class MeldetraSocialDistanceViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// View item plugin for social distance; one manager per layout instance.
        /// </summary>
        public MeldetraSocialDistanceViewItemPlugin()
        {
        }

        /// <summary>
        /// Gets a unique id that describes this type of view item plugins.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraSocialDistanceViewItemPluginId;

        /// <summary>
        /// Gets back an icon that can be used to represent this ViewItemPlugin.
        /// </summary>
        public override Image Icon => _treeNodeImage;

        /// <summary>
        /// Gets the name of this type of ViewItemPlugin.
        /// </summary>
        public override string Name => "SocialDistance View Item";

        /// <summary>
        /// Close is called at shutdown.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Implement this method to return an instance of a ViewItemManager (once per instance in the layout
        /// that uses this ViewItemPlugin type).
        /// </summary>
        /// <returns>ViewItemManager instance</returns>
        public override ViewItemManager GenerateViewItemManager()
        {
            // Every call creates a fresh manager and view control.
            return new MeldetraSocialDistanceViewItemManager();
        }

        /// <summary>
        /// Init is called once when the ViewItemPlugin is loaded.
        /// Implement this method to do general initialization (one time only).
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// Uses the shared workspace icon.
        /// </summary>
        private static Image _treeNodeImage = Properties.Resources.WorkSpaceIcon;
    }
}
