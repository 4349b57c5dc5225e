using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SpeedViolation
{
    /// <summary>
    /// Each ViewItemPlugin declares a class that implements ViewItemManager.
    /// This manager manages the Live/Playback UI for the view item.
    /// </summary>
    public class MeldetraSpeedViolationViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// View item plugin for speed violations; it creates one manager per layout instance.
        /// </summary>
        public MeldetraSpeedViolationViewItemPlugin()
        {
        }

        /// <summary>
        /// Gets a unique id that describes this type of view item plugins.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraSpeedViolationViewItemPluginId;

        /// <summary>
        /// Gets back an icon that can be used to represent this ViewItemPlugin.
        /// </summary>
        public override Image Icon => _treeNodeImage;

        /// <summary>
        /// Gets the name of this type of ViewItemPlugin.
        /// </summary>
        public override string Name => "SpeedViolation View Item";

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
            // Each call returns a new manager with its own view control.
            return new MeldetraSpeedViolationViewItemManager();
        }

        /// <summary>
        /// Init is called once when the ViewItemPlugin is loaded.
        /// Implement this method to do general initialization (one time only).
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// Shares the common workspace icon resource.
        /// </summary>
        private static Image _treeNodeImage = Properties.Resources.WorkSpaceIcon;
    }
}
