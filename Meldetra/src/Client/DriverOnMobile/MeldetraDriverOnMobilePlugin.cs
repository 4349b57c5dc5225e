using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace Meldetra.Client.DriverOnMobile
{
    /// <summary>
    /// Implement WorkSpacePlugin. Note the setting of ID by using a  GUID.
    /// Set name of the SC Workspace, which will appear in the Mobile list of Workspaces.
    /// Additional setup.
    /// </summary>
    public class MeldetraDriverOnMobilePlugin : WorkSpacePlugin
    {
        /// <summary>
        /// The view item placed in the single layout cell; it is supplied by the caller and only
        /// read in Init.
        /// </summary>
        private readonly ViewItemPlugin _viewItemPlugin;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldetraDriverOnMobilePlugin"/> class.
        /// </summary>
        /// <param name="viewItemPlugin">ViewItemPlugin used in layout</param>
        public MeldetraDriverOnMobilePlugin(ViewItemPlugin viewItemPlugin)
        {
            // No null check is made here; a null plugin would only surface when Init inserts it
            // into the layout.
            _viewItemPlugin = viewItemPlugin;   
        }

        #endregion

        #region WorkSpacePlugin method overrides

        /// <summary>
        /// Informs MobileClient about unique identification, used when MobileClient instanciates different plugins.
        /// </summary>
        public override Guid Id
        {
            // Stable workspace id; it must differ from the view item plugin id and from the other
            // workspaces' ids.
            get { return MeldetraDefinition.MeldetraDriverOnMobileWorkSpacePluginId; }
        }

        /// <summary>
        /// Given name of this plug-in.
        /// </summary>
        public override string Name
        {
            // Also copied into ViewAndLayoutItem.Name during Init, so renaming here renames the
            // workspace tab.
            get { return "Meldetra DriverOnMobile"; }
        }
        
        /// <summary>
        /// Tell SmartClient that nothing special needs to be done when a WorkSpace return to Standard state 
        /// (a non-Setup mode where operators view, receive events etc.).
        /// </summary>
        public override bool IsSetupStateSupported
        {
            // With false, the Setup button is not offered for this workspace, so its layout cannot
            // be edited by operators.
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
            // Properties are loaded before the layout is set so that the layout assigned below is
            // the one that takes effect.
            LoadProperties(true);

            // Set the overall workspace of one 0,0,1000,1000 square
            var l = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // Layout uses a 1000 by 1000 coordinate space; one rectangle covering all of it gives
            // a single full-screen cell. Adding rectangles would add empty cells unless view items
            // are also inserted for them.
            ViewAndLayoutItem.Layout = l.ToArray();

            // Name has to be set
            ViewAndLayoutItem.Name = Name;

            // Always insert own ViewItemPlugin on Init() for View&Layout
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }

        #endregion
    }
}
