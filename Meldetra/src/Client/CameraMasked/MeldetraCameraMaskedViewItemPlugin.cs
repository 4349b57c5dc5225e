using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.CameraMasked
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraCameraMaskedViewItemManager").
    /// </summary>
    public class MeldetraCameraMaskedViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// A resource image shared with the other analytics view items.
        /// </summary>
        private static readonly Image _treeNodeImage = global::Meldetra.Properties.Resources.WorkSpaceIcon;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCameraMaskedViewItemPlugin"/> class.
        /// </summary>
        public MeldetraCameraMaskedViewItemPlugin()
        {
        }

        #endregion
        
        #region ViewItemPlugin method overrides

        /// <summary>
        /// Informs smart client about unique identification, used when smart client instanciate different plugins.
        /// </summary>
        public override Guid Id
        {
            // Must stay stable and unique; saved views reference the view item by this id.
            get { return MeldetraDefinition.MeldetraCameraMaskedViewItemPluginId; }
        }

        /// <summary>
        /// Gets an icon.
        /// </summary>
        public override Image Icon
        {
            // A shared static image that callers must not dispose.
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// Return name of plugin.
        /// </summary>
        public override string Name
        {
            // Display name for the view item, separate from the "Meldetra CameraMasked" workspace
            // name.
            get { return "CameraMasked View Item"; }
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
            // A fresh manager per call gives each placed item its own view.
            return new MeldetraCameraMaskedViewItemManager();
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
