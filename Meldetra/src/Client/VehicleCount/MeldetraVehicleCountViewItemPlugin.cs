using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleCount
{
    /// <summary>
    /// Each ViewItemPlugin declares a class that implements ViewItemManager.
    /// This manager manages the Live/Playback UI for the view item.
    /// </summary>
    public class MeldetraVehicleCountViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// View item plugin for vehicle counts; one manager is created per layout instance.
        /// </summary>
        public MeldetraVehicleCountViewItemPlugin()
        {
        }

        /// <summary>
        /// Gets a unique id that describes this type of view item plugins.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraVehicleCountViewItemPluginId;

        /// <summary>
        /// Gets back an icon that can be used to represent this ViewItemPlugin.
        /// </summary>
        public override Image Icon => _treeNodeImage;

        /// <summary>
        /// Gets the name of this type of ViewItemPlugin.
        /// </summary>
        public override string Name => "VehicleCount View Item";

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
            // Each call returns a new manager, and each manager owns its own view control.
            return new MeldetraVehicleCountViewItemManager();
        }

        /// <summary>
        /// Init is called once when the ViewItemPlugin is loaded.
        /// Implement this method to do general initialization (one time only).
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// All view item plugins here use the same icon resource.
        /// </summary>
        private static Image _treeNodeImage = Properties.Resources.WorkSpaceIcon;
    }
}
