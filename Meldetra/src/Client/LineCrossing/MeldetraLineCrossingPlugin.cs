/*
 * Provides the "Meldetra Line Crossing" workspace. On Init it loads stored properties, defines a
 * layout with one slot, and inserts the view item plugin supplied to the constructor at that slot
 * with an empty property set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.LineCrossing

{
    public class MeldetraLineCrossingPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraLineCrossingWorkSpacePluginId;

        public override string Name => "Meldetra Line Crossing";

        public override bool IsSetupStateSupported => false;

        public MeldetraLineCrossingPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);

            // One rectangle from 0 to 1000 on each axis gives a single slot at index 0. The layout
            // is set first, so the insert below has that slot to fill.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
