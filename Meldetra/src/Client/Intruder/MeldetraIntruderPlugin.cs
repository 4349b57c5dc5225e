/*
 * Provides the "Meldetra Intruder" workspace. When the host calls Init, it loads the stored
 * properties, lays out one slot, and puts the view item plugin received in the constructor there,
 * starting from an empty property dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Intruder

{
    public class MeldetraIntruderPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraIntruderWorkSpacePluginId;

        public override string Name => "Meldetra Intruder";

        public override bool IsSetupStateSupported => false;

        public MeldetraIntruderPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);

            // A single rectangle covering 0 to 1000 on both axes yields exactly one slot. That
            // slot must be in place before InsertViewItemPlugin targets index 0.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
