/*
 * Builds a one-slot configuration workspace around the view item plugin given to the constructor,
 * and stores camera settings when a camera slot in it changes. The host calls Init to load stored
 * properties and lay out the slot. Later, ViewItemConfigurationModified writes a changed camera's
 * configuration string into the same property store and saves it.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.Configuration

{
    public class MeldetraConfig : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _meldetraWorkSpaceViewItemPlugin;
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraConfigWorkSpacePluginId; }
        }
        public override string Name
        {
            get { return "Meldetra Config"; }
        }
        public override bool IsSetupStateSupported => false;
        public MeldetraConfig(ViewItemPlugin viewItemPlugin)
        {
            // The cast throws InvalidCastException for any other plugin type, so only a
            // MeldetraConfigViewItemPlugin is accepted.
            _meldetraWorkSpaceViewItemPlugin =  (MeldetraConfigViewItemPlugin)viewItemPlugin;
        }
        public override void Init()
        {
            LoadProperties(true);
            var rectList = new System.Collections.Generic.List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
            // One rectangle spanning 0 to 1000 on both axes makes a single slot, index 0, which
            // must exist before the insert below fills it.
            ViewAndLayoutItem.Layout = rectList.ToArray();

            ViewAndLayoutItem.Name = Name;
            ViewAndLayoutItem.InsertViewItemPlugin(0, _meldetraWorkSpaceViewItemPlugin, new System.Collections.Generic.Dictionary<string, string>());
        }
        public override void Close()
        {
        }
        public override void ViewItemConfigurationModified(int index)
        {
            base.ViewItemConfigurationModified(index);
            // Only built-in camera items are stored. For index 2 the key is "Camera2", and each
            // later change to that slot overwrites it.
            if (ViewAndLayoutItem.ViewItemId(index) == ViewAndLayoutItem.CameraBuiltinId)
            {
                SetProperty("Camera" + index, ViewAndLayoutItem.ViewItemConfigurationString(index));
                SaveProperties(true);
            }
        }
    }
}
