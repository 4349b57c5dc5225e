/*
 * Registers the intruder view item under its definition Id, name and icon. Each call to
 * GenerateViewItemManager hands the host a fresh MeldetraIntruderViewItemManager, which in turn
 * builds the intruder view.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Intruder

{
    public class MeldetraIntruderViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Shared static image, so all instances report the same icon object.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraIntruderViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraIntruderViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "Intruder View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraIntruderViewItemManager();
        }

        /// <summary>
        /// Init and Close do nothing, since the plugin keeps no state besides the shared icon.
        /// </summary>
        public override void Init()
        {
        }
    }
}
