/*
 * Registers the people-count view item using its definition Id, name and icon.
 * GenerateViewItemManager returns a fresh MeldetraPeopleCountViewItemManager on each call, and
 * that manager builds the people-count view.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.PeopleCount

{
    public class MeldetraPeopleCountViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static field, so one image object is returned by every instance.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraPeopleCountViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraPeopleCountViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "PeopleCount View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraPeopleCountViewItemManager();
        }

        /// <summary>
        /// Init and Close are empty; there is nothing per instance to prepare or release.
        /// </summary>
        public override void Init()
        {
        }
    }
}
