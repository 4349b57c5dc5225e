/*
 * Registers the config workspace view item with the host by reporting a fixed Id, a name and an
 * icon. Each GenerateViewItemManager call returns a new MeldetraConfigViewItemManager. Close and
 * Init do nothing.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.Configuration

{
    /// <summary>
    /// View item for the Config workspace, using the shared workspace icon.
    /// </summary>
    public class MeldetraConfigViewItemPlugin : ViewItemPlugin
	{
		/// <summary>
		/// Loaded from the resources once per process and shared by every instance.
		/// </summary>
		private static Image _treeNodeImage = Resources.WorkSpaceIcon;
		public MeldetraConfigViewItemPlugin()
		{
		}
		public override Guid Id
		{
			get { return MeldetraDefinition.MeldetraConfigWorkSpaceViewItemPluginId; }
		}

		public override Image Icon
		{
			get { return _treeNodeImage; }
		}

		public override string Name
		{
			get { return "Config View Item"; }
		}

		public override void Close()
		{
		}

		public override ViewItemManager
			GenerateViewItemManager()
		{
			return new MeldetraConfigViewItemManager();
		}

		public override void Init()
		{
		}
	}
}
