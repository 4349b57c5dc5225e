/*
 * Registers the line-crossing view item under its definition Id, name and icon.
 * GenerateViewItemManager returns a new MeldetraLineCrossingViewItemManager every time, and that
 * manager creates the line-crossing view.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.LineCrossing

{
    public class MeldetraLineCrossingViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static, so one image object is shared by every instance.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraLineCrossingViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraLineCrossingViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "Line Crossing View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraLineCrossingViewItemManager();
        }

        /// <summary>
        /// Init and Close are empty; there is no per-instance state to set up or release.
        /// </summary>
        public override void Init()
        {
        }
    }
}
