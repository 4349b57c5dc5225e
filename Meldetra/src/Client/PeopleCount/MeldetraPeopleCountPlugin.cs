/*
 * Provides the "Meldetra PeopleCount" workspace. Init loads its stored properties, creates a
 * layout with one slot, and inserts the view item plugin supplied to the constructor at index 0
 * with no initial properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.PeopleCount

{
    public class MeldetraPeopleCountPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraPeopleCountWorkSpacePluginId;

        public override string Name => "Meldetra PeopleCount";

        public override bool IsSetupStateSupported => false;

        public MeldetraPeopleCountPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);

            // A single 0 to 1000 rectangle on each axis is the whole layout, giving one slot. It
            // must be set before InsertViewItemPlugin refers to index 0.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
