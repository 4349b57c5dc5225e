using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.VehicleClassification
{
    /// <summary>
    /// Workspace that shows the vehicle classification view item in a single full-size layout cell.
    /// </summary>
    public class MeldetraVehicleClassificationPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        #region implementation of WorkSpacePlugin

        /// <summary>
        /// Gets the unique id of the workspace.
        /// </summary>
        public override Guid Id => MeldetraDefinition.MeldetraVehicleClassificationWorkSpacePluginId;

        /// <summary>
        /// Returns the name of the workspace. Since this plugin only one workspace, the name can be hardcoded.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Meldetra VehicleClassification";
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
            // Saved workspace properties are loaded before the layout is set.
            LoadProperties(true);

            // Define a layout structure to store the inner view and layout item.
            // This plugin contains only one view item, which has coordinates (0,0,1000, 1000).
            List<Rectangle> innerView = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // With coordinates from 0 to 1000, this single rectangle covers the whole workspace.
            ViewAndLayoutItem.Layout = innerView.ToArray();

            // Set the workspace name
            ViewAndLayoutItem.Name = Name;

            // Initialize the first view item in the layout structure. This view item does not have configuration and stored state.
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }

        /// <summary>
        /// No setup mode is offered, so the layout stays fixed.
        /// </summary>
        public override bool IsSetupStateSupported => false;

        /// <summary>
        /// The view item plugin passed in is the one placed in the only cell during Init.
        /// </summary>
        public MeldetraVehicleClassificationPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }


        #endregion implementation of WorkSpacePlugin
    }
}
