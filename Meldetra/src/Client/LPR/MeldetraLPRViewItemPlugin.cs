/*
 * Reports a fixed id, name and icon for the LPR view item. Each GenerateViewItemManager call
 * returns a fresh manager, and that manager creates new MeldetraLPRView controls. Init and Close
 * do no work.
 */
using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Meldetra.Client.LPR
{
    /// <summary>
    /// View item that supplies the LPR workspace content through MeldetraLPRViewItemManager.
    /// </summary>
    public class MeldetraLPRViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// The icon is read from resources once and shared by every instance through this static
        /// field.
        /// </summary>
        private static Image _treeNodeImage = Properties.Resources.WorkSpaceIcon;

        public MeldetraLPRViewItemPlugin()
        {
        }

        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraLPRViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "WorkSpace Plugin View Item"; }
        }

        public override bool HideSetupItem
        {
            get { return false; }
        }

        public override ViewItemManager GenerateViewItemManager()
        {
            return new MeldetraLPRViewItemManager();
        }

        public override void Init()
        {
        }

        public override void Close()
        {
        }
    }
}
