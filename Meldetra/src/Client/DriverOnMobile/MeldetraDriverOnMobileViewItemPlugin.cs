using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.DriverOnMobile
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraDriverOnMobileViewItemManager").
    /// </summary>
    public class MeldetraDriverOnMobileViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// The same resource image is shared with the other analytics view items, so a change to it
        /// applies to all of them.
        /// </summary>
        private static readonly Image _treeNodeImage = global::Meldetra.Properties.Resources.WorkSpaceIcon;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraDriverOnMobileViewItemPlugin"/> class.
        /// </summary>
        public MeldetraDriverOnMobileViewItemPlugin()
        {
        }

        #endregion
        
        #region ViewItemPlugin method overrides

        /// <summary>
        /// Informs smart client about unique identification, used when smart client instanciate different plugins.
        /// </summary>
        public override Guid Id
        {
            // Must stay unique and stable, since saved views refer to the view item by this id.
            get { return MeldetraDefinition.MeldetraDriverOnMobileViewItemPluginId; }
        }

        /// <summary>
        /// Gets an icon.
        /// </summary>
        public override Image Icon
        {
            // Returns the shared static image, so callers must not dispose it.
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// Return name of plugin.
        /// </summary>
        public override string Name
        {
            // Display name of the view item, separate from the workspace name "Meldetra
            // DriverOnMobile".
            get { return "DriverOnMobile View Item"; }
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
            // A new manager per call gives each placed view item its own view instance.
            return new MeldetraDriverOnMobileViewItemManager();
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
