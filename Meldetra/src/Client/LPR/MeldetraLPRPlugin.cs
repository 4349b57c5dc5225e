/*
 * Workspace plugin that fills its whole workspace with one LPR view item. The constructor keeps
 * the view item plugin. Init loads saved properties, builds a single full-size layout cell and
 * inserts that item into it. When a cell's configuration changes and the cell holds the platform's
 * built-in camera item, its configuration string is stored and saved.
 */
using Meldetra.Logger;
using Meldetra.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Meldetra.Client.LPR
{
    public class MeldetraLPRPlugin : WorkSpacePlugin
    {
        private readonly ViewItemPlugin _meldetraWorkSpaceViewItemPlugin;
        public override Guid Id
        {
            get { return MeldetraDefinition.MeldetraLPRWorkSpacePluginId; }
        }

        private ILogger Logger { get; set; }

        public override string Name
        {
            get
            {
                return "Meldetra LPR";
            }
        }

        public override bool IsSetupStateSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The cast fails at run time if the plugin passed in is not a MeldetraLPRViewItemPlugin.
        /// </summary>
        public MeldetraLPRPlugin(ViewItemPlugin viewItemPlugin)
        {
            _meldetraWorkSpaceViewItemPlugin = (MeldetraLPRViewItemPlugin)viewItemPlugin;
        }
        public override void Init()
        {
            base.LoadProperties(true);
            Logger = LogManager.GetLogger(LoggerType.File);
            List<System.Drawing.Rectangle> list = new List<System.Drawing.Rectangle>();
            // One rectangle spanning 0 to 1000 on both axes makes a single cell that covers the
            // whole workspace, which is why only one view item is inserted, at index 0.
            list.Add(new System.Drawing.Rectangle(0, 0, 1000, 1000));
            base.ViewAndLayoutItem.Layout = list.ToArray();
            base.ViewAndLayoutItem.Name = Name;
            base.ViewAndLayoutItem.InsertViewItemPlugin(0, _meldetraWorkSpaceViewItemPlugin, new Dictionary<string, string>());
        }

        public override void Close()
        {
            (Logger as FileLogger).AppendClosingLines();
        }
        public override void ViewItemConfigurationModified(int index)
        {
            base.ViewItemConfigurationModified(index);
            if (base.ViewAndLayoutItem.ViewItemId(index) == VideoOS.Platform.Client.ViewAndLayoutItem.CameraBuiltinId)
            {
                // The key is "Camera" plus the index, so index 2 is stored as "Camera2" and each
                // cell keeps its own saved configuration.
                base.SetProperty("Camera" + index.ToString(), base.ViewAndLayoutItem.ViewItemConfigurationString(index));
                base.SaveProperties(true);
            }
        }
    }
}
