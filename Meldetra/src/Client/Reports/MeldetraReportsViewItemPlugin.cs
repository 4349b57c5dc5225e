/*
 * Registers the reports view item under its definition Id, name and icon. GenerateViewItemManager
 * hands the host a new MeldetraReportsViewItemManager on every call, and that manager creates the
 * reports view.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Reports

{
    public class MeldetraReportsViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static, so all instances return one shared image object.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraReportsViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraReportsViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "Reports View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraReportsViewItemManager();
        }

        /// <summary>
        /// Init and Close do nothing; no per-instance state exists.
        /// </summary>
        public override void Init()
        {
        }
    }
}
