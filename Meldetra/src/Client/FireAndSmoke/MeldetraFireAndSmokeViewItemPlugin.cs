using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.FireAndSmoke
{
    /// <summary>
    /// Contains the view item manager (i.e. "MeldetraFireAndSmokeViewItemManager").
    /// </summary>
    public class MeldetraFireAndSmokeViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// The same resource image serves as the icon for this view item and for the other
        /// analytics view items, so changing the resource changes them all.
        /// </summary>
        private static Image _treeNodeImage = global::Meldetra.Properties.Resources.WorkSpaceIcon;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraFireAndSmokeViewItemPlugin"/> class.
        /// </summary>
        public MeldetraFireAndSmokeViewItemPlugin()
        {
        }

        #endregion

        #region ViewItemPlugin method overrides

        /// <summary>
        /// Informs smart client about unique identification, used when smart client instanciate different plugins.
        /// </summary>
        public override Guid Id
        {
            // This id must stay unique and stable; the Smart Client matches saved views to the
            // plugin by it, so changing it orphans existing views.
            get { return MeldetraDefinition.MeldetraFireAndSmokeViewItemPluginId; }
        }

        /// <summary>
        /// Gets an icon.
        /// </summary>
        public override Image Icon
        {
            // Returns the shared static image; callers should not dispose it, since every instance
            // hands out the same object.
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// Return name of plugin.
        /// </summary>
        public override string Name
        {
            // Display name shown in the Smart Client; unlike Id, it is not used to identify the
            // plugin.
            get { return "FireAndSmoke View Item"; }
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
            // A new manager is created on every call, so each placed view item gets its own
            // manager and its own user control.
            return new MeldetraFireAndSmokeViewItemManager();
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
