/*
 * Provides the "Meldetra Loittering" workspace. Init loads the stored properties, builds a layout
 * with a single slot, and places the view item plugin given to the constructor in it with no
 * initial properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Loittering

{
    public class MeldetraLoitteringPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraLoitteringWorkSpacePluginId;

        public override string Name => "Meldetra Loittering";

        public override bool IsSetupStateSupported => false;

        public MeldetraLoitteringPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);

            // A single rectangle from 0 to 1000 on both axes is the only slot. It has to be
            // assigned before InsertViewItemPlugin uses index 0.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
