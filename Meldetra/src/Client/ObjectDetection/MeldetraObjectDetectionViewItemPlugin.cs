/*
 * Registers the object-detection view item with its definition Id, name and icon.
 * GenerateViewItemManager gives the host a new MeldetraObjectDetectionViewItemManager on each
 * call, and that manager builds the object-detection view.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.ObjectDetection

{
    public class MeldetraObjectDetectionViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static, so every instance shares one image object rather than loading its own.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraObjectDetectionViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraObjectDetectionViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "ObjectDetection View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraObjectDetectionViewItemManager();
        }

        /// <summary>
        /// Init and Close are empty because the plugin has no per-instance state.
        /// </summary>
        public override void Init()
        {
        }
    }
}
