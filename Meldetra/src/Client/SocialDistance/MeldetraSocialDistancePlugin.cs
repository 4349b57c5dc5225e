using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SocialDistance
{
    /// <summary>
    /// Workspace that shows the social distance view item in a single full-size layout cell.
    /// </summary>
    public class MeldetraSocialDistancePlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        #region implementation of WorkSpacePlugin

        /// <summary>
        /// Gets the unique id of the workspace.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraSocialDistanceWorkSpacePluginId;

        /// <summary>
        /// Returns the name of the workspace. Since this plugin only one workspace, the name can be hardcoded.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Meldetra SocialDistance";
            }
        }

        /// <summary>
        /// Close the workspace.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Init the workspace.
        /// </summary>
        public override void Init()
        {
            // Persisted properties are loaded before the layout is set.
            LoadProperties(true);

            // Define a layout structure to store the inner view and layout item.
            // This plugin contains only one view item, which has coordinates (0,0,1000, 1000).
            List<Rectangle> innerView = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // A single rectangle across the 0 to 1000 range fills the whole workspace.
            ViewAndLayoutItem.Layout = innerView.ToArray();

            // Set the workspace name
            ViewAndLayoutItem.Name = Name;

            // Initialize the first view item in the layout structure. This view item does not have configuration and stored state.
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }

        /// <summary>
        /// Setup mode is off, so the layout cannot be changed by the user.
        /// </summary>
        public override bool IsSetupStateSupported => false;

        /// <summary>
        /// The view item plugin passed in fills the one cell during Init.
        /// </summary>
        public MeldetraSocialDistancePlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }


        #endregion implementation of WorkSpacePlugin
    }
}
