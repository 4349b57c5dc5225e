using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.SpeedViolation
{
    /// <summary>
    /// Workspace that shows the speed violation view item in a single full-size layout cell.
    /// </summary>
    public class MeldetraSpeedViolationPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        #region implementation of WorkSpacePlugin

        /// <summary>
        /// Gets the unique id of the workspace.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraSpeedViolationWorkSpacePluginId;

        /// <summary>
        /// Returns the name of the workspace. Since this plugin only one workspace, the name can be hardcoded.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Meldetra SpeedViolation";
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
            // Saved properties are loaded before the layout is defined.
            LoadProperties(true);

            // Define a layout structure to store the inner view and layout item.
            // This plugin contains only one view item, which has coordinates (0,0,1000, 1000).
            List<Rectangle> innerView = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // Coordinates run from 0 to 1000, so one rectangle of that size covers the workspace.
            ViewAndLayoutItem.Layout = innerView.ToArray();

            // Set the workspace name
            ViewAndLayoutItem.Name = Name;

            // Initialize the first view item in the layout structure. This view item does not have configuration and stored state.
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }

        /// <summary>
        /// No setup mode, so the single-cell layout stays as defined here.
        /// </summary>
        public override bool IsSetupStateSupported => false;

        /// <summary>
        /// The given view item plugin is inserted into the only cell during Init.
        /// </summary>
        public MeldetraSpeedViolationPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }


        #endregion implementation of WorkSpacePlugin
    }
}
