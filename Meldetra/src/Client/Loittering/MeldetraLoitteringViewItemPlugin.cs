/*
 * Registers the loitering view item under its definition Id, name and icon. Each
 * GenerateViewItemManager call returns a new MeldetraLoitteringViewItemManager, which produces the
 * loitering view for the host.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Loittering

{
    public class MeldetraLoitteringViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static field, so all instances hand back the same image object.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraLoitteringViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraLoitteringViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "Loittering View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraLoitteringViewItemManager();
        }

        /// <summary>
        /// Nothing to initialise or close; the only state is the shared static icon.
        /// </summary>
        public override void Init()
        {
        }
    }
}
