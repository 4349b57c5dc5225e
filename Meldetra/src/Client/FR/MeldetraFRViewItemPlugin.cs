/*
 * Registers the FR view item with the host, which reads its Id, Name and Icon.
 * GenerateViewItemManager returns a new MeldetraFRViewItemManager on each call.
 */
using Meldetra.Properties;
using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.FR

{
    public class MeldetraFRViewItemPlugin : ViewItemPlugin
	{
		/// <summary>
		/// Static, so every instance returns the same image object.
		/// </summary>
		private static Image _treeNodeImage = Resources.WorkSpaceIcon;
		public MeldetraFRViewItemPlugin()
		{
		}
		public override Guid Id
		{
			get { return MeldetraDefinition.MeldetraFRViewItemPluginId; }
		}

		public override Image Icon
		{
			get { return _treeNodeImage; }
		}

		public override string Name
		{
			get { return "FR View Item"; }
		}

		public override void Close()
		{
		}

		public override ViewItemManager
			GenerateViewItemManager()
		{
			return new MeldetraFRViewItemManager();
		}

		public override void Init()
		{
		}
	}
}
