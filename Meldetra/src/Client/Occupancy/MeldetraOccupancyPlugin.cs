/*
 * Provides the "Meldetra Occupancy" workspace. When Init runs it loads stored properties, lays out
 * a single slot, and fills that slot with the view item plugin received in the constructor, using
 * an empty property set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Occupancy

{
    public class MeldetraOccupancyPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraOccupancyWorkSpacePluginId;

        public override string Name => "Meldetra Occupancy";

        public override bool IsSetupStateSupported => false;

        public MeldetraOccupancyPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);

            // One rectangle covering 0 to 1000 on both axes makes exactly one slot. It is set
            // before the insert so that index 0 exists.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
