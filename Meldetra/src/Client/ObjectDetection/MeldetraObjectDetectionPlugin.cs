/*
 * Provides the "Meldetra ObjectDetection" workspace. Init loads its stored properties, creates a
 * one-slot layout, and inserts the view item plugin passed in through the constructor at index 0
 * with an empty property dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.ObjectDetection

{
    public class MeldetraObjectDetectionPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _viewItemPlugin;

        public override Guid Id => MeldetraDefinition.MeldetraObjectDetectionWorkSpacePluginId;

        public override string Name => "Meldetra ObjectDetection";

        public override bool IsSetupStateSupported => false;

        public MeldetraObjectDetectionPlugin(ViewItemPlugin viewItemPlugin)
        {
            _viewItemPlugin = viewItemPlugin;
        }

        public override void Close()
        {
        }

        public override void Init()
        {
            LoadProperties(true);

            // Setting this single 0 to 1000 rectangle first creates slot 0. Without it, the insert
            // below would have no slot to target.
            var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
        }
    }
}
