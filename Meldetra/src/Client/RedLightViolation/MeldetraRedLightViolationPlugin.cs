/*
 * Provides the "Meldetra RedLightViolation" workspace. Init loads its stored properties, defines a
 * layout with a single slot, and places the view item plugin passed to the constructor into that
 * slot, starting from an empty property dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.RedLightViolation
{
    public class MeldetraRedLightViolationPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraRedLightViolationWorkSpacePluginId;

        public override string Name => "Meldetra RedLightViolation";

        public override bool IsSetupStateSupported => false;

        public MeldetraRedLightViolationPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);
            // One rectangle from 0 to 1000 on both axes gives a single slot at index 0. The layout
            // is assigned first so the insert two lines below has that slot.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();
            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
