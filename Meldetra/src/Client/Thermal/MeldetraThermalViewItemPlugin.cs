using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Thermal
{
    /// <summary>
    /// Each ViewItemPlugin declares a class that implements ViewItemManager.
    /// This manager manages the Live/Playback UI for the view item.
    /// </summary>
    public class MeldetraThermalViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Gets a unique id that describes this type of view item plugins.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraThermalViewItemPluginId;

        /// <summary>
        /// Gets back an icon that can be used to represent this ViewItemPlugin.
        /// </summary>
        public override Image Icon => _treeNodeImage;

        /// <summary>
        /// Gets the name of this type of ViewItemPlugin.
        /// </summary>
        public override string Name => "Thermal View Item";

        /// <summary>
        /// View item plugin for thermal readings; one manager per layout instance.
        /// </summary>
        public MeldetraThermalViewItemPlugin()
        {
        }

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
            // A new manager, and so a new view control, is created on each call.
            return new MeldetraThermalViewItemManager();
        }

        /// <summary>
        /// Init is called once when the ViewItemPlugin is loaded.
        /// Implement this method to do general initialization (one time only).
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// Uses the same workspace icon as the other view item plugins.
        /// </summary>
        private static Image _treeNodeImage = Properties.Resources.WorkSpaceIcon;
    }
}
