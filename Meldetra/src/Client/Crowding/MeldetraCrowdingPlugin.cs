using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.Crowding
{
    /// <summary>
    /// Implement WorkSpacePlugin. Note the setting of ID by using a  GUID.
    /// Set name of the SC Workspace, which will appear in the Mobile list of Workspaces.
    /// Additional setup.
    /// </summary>
    public class MeldetraCrowdingPlugin : WorkSpacePlugin
    {
        /// <summary>
        /// The view item shown in the single layout cell; it is only read in Init.
        /// </summary>
        private readonly ViewItemPlugin _viewItemPlugin;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCrowdingPlugin"/> class.
        /// </summary>
        /// <param name="viewItemPlugin">ViewItemPlugin used in layout</param>
        public MeldetraCrowdingPlugin(ViewItemPlugin viewItemPlugin)
        {
            // No null check here; a null plugin fails only later, when Init inserts it.
            _viewItemPlugin = viewItemPlugin;   
        }

        #endregion

        #region WorkSpacePlugin method overrides

        /// <summary>
        /// Informs MobileClient about unique identification, used when MobileClient instanciates different plugins.
        /// </summary>
        public override Guid Id
        {
            // Stable workspace id; it must not collide with the view item id or the other
            // workspaces' ids.
            get { return MeldetraDefinition.MeldetraCrowdingWorkSpacePluginId; }
        }

        /// <summary>
        /// Given name of this plug-in.
        /// </summary>
        public override string Name
        {
            // Also used as the layout name in Init, so a change here renames the workspace.
            get { return "Meldetra Crowding"; }
        }
        
        /// <summary>
        /// Tell SmartClient that nothing special needs to be done when a WorkSpace return to Standard state 
        /// (a non-Setup mode where operators view, receive events etc.).
        /// </summary>
        public override bool IsSetupStateSupported
        {
            // With false, no Setup mode is offered, so the fixed single-cell layout cannot be
            // edited.
            get { return false; }
        }

        /// <summary>
        /// Called when MobileClient is closed, free up resources used etc.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Initialize the WorkSpacePlugin.
        /// </summary>
        public override void Init()
        {
            // Saved properties are loaded first so the layout set below takes effect after them.
            LoadProperties(true);

            // Set the overall workspace of one 0,0,1000,1000 square
            var l = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // Coordinates run 0 to 1000 on each axis; one full-size rectangle gives exactly one
            // cell, which matches the single InsertViewItemPlugin at index 0.
            ViewAndLayoutItem.Layout = l.ToArray();

            // Name has to be set
            ViewAndLayoutItem.Name = Name;

            // Always insert own ViewItemPlugin on Init() for View&Layout
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }

        #endregion
    }
}
