/*
 * Registers the red-light violation view item under its definition Id, name and icon. Each call to
 * GenerateViewItemManager returns a new MeldetraRedLightViolationViewItemManager, which produces
 * the red-light violation view for the host.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.RedLightViolation
{
    public class MeldetraRedLightViolationViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static, so every instance shares the same image object.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraRedLightViolationViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraRedLightViolationViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "RedLightViolation View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraRedLightViolationViewItemManager();
        }

        /// <summary>
        /// Init and Close are empty because the shared icon is the plugin's only state.
        /// </summary>
        public override void Init()
        {
        }
    }
}
