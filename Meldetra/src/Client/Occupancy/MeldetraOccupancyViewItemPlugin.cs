/*
 * Registers the occupancy view item under its definition Id, name and icon. Every call to
 * GenerateViewItemManager returns a new MeldetraOccupancyViewItemManager, which creates the
 * occupancy view.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Occupancy

{
    public class MeldetraOccupancyViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Static, so the same image object serves all instances.
        /// </summary>
        private static Image _treeNodeImage = Resources.WorkSpaceIcon;
        public MeldetraOccupancyViewItemPlugin()
        {
        }
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraOccupancyViewItemPluginId; }
        }

        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        public override string Name
        {
            get { return "Occupancy View Item"; }
        }

        public override void Close()
        {
        }

        public override ViewItemManager
            GenerateViewItemManager()
        {
            return new MeldetraOccupancyViewItemManager();
        }

        /// <summary>
        /// Init and Close do nothing; the shared icon is the only state.
        /// </summary>
        public override void Init()
        {
        }
    }
}
