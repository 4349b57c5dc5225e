using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleClassification
{
    /// <summary>
    /// Each ViewItemPlugin declares a class that implements ViewItemManager.
    /// This manager manages the Live/Playback UI for the view item.
    /// </summary>
    public class MeldetraVehicleClassificationViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// View item plugin for vehicle classification; it creates one manager per layout instance.
        /// </summary>
        public MeldetraVehicleClassificationViewItemPlugin()
        {
        }

        /// <summary>
        /// Gets a unique id that describes this type of view item plugins.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraVehicleClassificationViewItemPluginId;

        /// <summary>
        /// Gets back an icon that can be used to represent this ViewItemPlugin.
        /// </summary>
        public override Image Icon => _treeNodeImage;

        /// <summary>
        /// Gets the name of this type of ViewItemPlugin.
        /// </summary>
        public override string Name => "VehicleClassification View Item";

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
            // Every call gives a fresh manager with its own view control.
            return new MeldetraVehicleClassificationViewItemManager();
        }

        /// <summary>
        /// Init is called once when the ViewItemPlugin is loaded.
        /// Implement this method to do general initialization (one time only).
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// The shared workspace icon is also used for this item.
        /// </summary>
        private static Image _treeNodeImage = Properties.Resources.WorkSpaceIcon;
    }
}
