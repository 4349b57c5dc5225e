using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.CameraMasked
{
    /// <summary>
    /// Implement WorkSpacePlugin. Note the setting of ID by using a  GUID.
    /// Set name of the SC Workspace, which will appear in the Mobile list of Workspaces.
    /// Additional setup.
    /// </summary>
    public class MeldetraCameraMaskedPlugin : WorkSpacePlugin
    {
        /// <summary>
        /// The view item placed in the single layout cell; it is only read in Init.
        /// </summary>
        private readonly ViewItemPlugin _viewItemPlugin;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraCameraMaskedPlugin"/> class.
        /// </summary>
        /// <param name="viewItemPlugin">ViewItemPlugin used in layout</param>
        public MeldetraCameraMaskedPlugin(ViewItemPlugin viewItemPlugin)
        {
            // Stored without a null check; a null plugin fails only when Init inserts it.
            _viewItemPlugin = viewItemPlugin;   
        }

        #endregion

        #region WorkSpacePlugin method overrides

        /// <summary>
        /// Informs MobileClient about unique identification, used when MobileClient instanciates different plugins.
        /// </summary>
        public override Guid Id
        {
            // Stable workspace id, distinct from the view item id and the other workspaces' ids.
            get { return MeldetraDefinition.MeldetraCameraMaskedWorkSpacePluginId; }
        }

        /// <summary>
        /// Given name of this plug-in.
        /// </summary>
        public override string Name
        {
            // Copied into the layout name during Init.
            get { return "Meldetra CameraMasked"; }
        }
        
        /// <summary>
        /// Tell SmartClient that nothing special needs to be done when a WorkSpace return to Standard state 
        /// (a non-Setup mode where operators view, receive events etc.).
        /// </summary>
        public override bool IsSetupStateSupported
        {
            // With false, no Setup mode is offered, so operators cannot rearrange the single-cell
            // layout.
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
            // Saved properties are loaded before the layout is assigned, so the assignment below
            // takes effect.
            LoadProperties(true);

            // Set the overall workspace of one 0,0,1000,1000 square
            var l = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // In the 0 to 1000 coordinate space, one 1000 by 1000 rectangle is one full-screen
            // cell, filled at index 0 below.
            ViewAndLayoutItem.Layout = l.ToArray();

            // Name has to be set
            ViewAndLayoutItem.Name = Name;

            // Always insert own ViewItemPlugin on Init() for View&Layout
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }

        #endregion
    }
}
