using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.Crowding
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraCrowdingViewItemManager").
    /// </summary>
    internal class MeldetraCrowdingViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// A shared resource image, also used by the other analytics view items.
        /// </summary>
        private static readonly Image _treeNodeImage = global::Meldetra.Properties.Resources.WorkSpaceIcon;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCrowdingViewItemPlugin"/> class.
        /// </summary>
        public MeldetraCrowdingViewItemPlugin()
        {
        }

        #endregion
        
        #region ViewItemPlugin method overrides

        /// <summary>
        /// Informs smart client about unique identification, used when smart client instanciate different plugins.
        /// </summary>
        public override Guid Id
        {
            // Must remain stable and unique, because saved views look up the view item by this id.
            get { return MeldetraDefinition.MeldetraCrowdingViewItemPluginId; }
        }

        /// <summary>
        /// Gets an icon.
        /// </summary>
        public override Image Icon
        {
            // A shared static image; do not dispose it.
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// Return name of plugin.
        /// </summary>
        public override string Name
        {
            // Display name for the view item, distinct from the "Meldetra Crowding" workspace name.
            get { return "Crowding View Item"; }
        }

        /// <summary>
        /// Called when Smart Client is closed, free up resources used etc.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Initialize the ViewItemManager.
        /// </summary>
        /// <remarks>
        /// Smart client calls this method and expects to get a valid ViewItemManager.
        /// </remarks>
        /// <returns>ViewItemManager object</returns>
        public override ViewItemManager GenerateViewItemManager()
        {
            // Each call makes a fresh manager, and with it a fresh crowding view.
            return new MeldetraCrowdingViewItemManager();
        }

        /// <summary>
        /// Called when the ViewItemPlugin is loaded.
        /// Plugin should set the image to display, and connect to any system events that are of interest.
        /// </summary>
        public override void Init()
        {
        }

        #endregion
    }
}
