/*
 * Provides the "Meldetra FR" workspace. Init loads its stored properties, lays out a single slot,
 * and places the view item plugin given to the constructor into it with an empty property set.
 */
using Meldetra.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;

namespace Meldetra.Client.FR

{
    public class MeldetraFRPlugin : WorkSpacePlugin
	{
		private readonly ViewItemPlugin _viewItemPlugin;
		
		public override Guid Id => MeldetraDefinition.MeldetraFRWorkSpacePluginId;
		
		public override string Name => "Meldetra FR";

		public override bool IsSetupStateSupported => false;

		public MeldetraFRPlugin(ViewItemPlugin viewItemPlugin)
		{
			_viewItemPlugin = viewItemPlugin;
		}
		
		public override void Close()
		{
		}

		public override void Init()
		{
			LoadProperties(true);
			
			// A single rectangle from 0 to 1000 on both axes is the only slot, so index 0 in the
			// insert below is valid.
			var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
			ViewAndLayoutItem.Layout = rectList.ToArray();

			ViewAndLayoutItem.Name = Name;
			ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
		}
	}
}
