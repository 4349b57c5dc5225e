/*
 * Provides the "Meldetra FireNSmoke" workspace. Init loads its stored properties, builds a
 * one-slot layout, and inserts the view item plugin passed to the constructor at index 0 with no
 * initial properties.
 */
using Meldetra.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;
namespace Meldetra.Client.FireAndSmoke

{
    public class MeldetraFireAndSmokePlugin : WorkSpacePlugin
	{
		private readonly ViewItemPlugin _viewItemPlugin;
		
		public override Guid Id => MeldetraDefinition.MeldetraFireAndSmokeWorkSpacePluginId;
		
		public override string Name => "Meldetra FireNSmoke";

		public override bool IsSetupStateSupported => false;

		public MeldetraFireAndSmokePlugin(ViewItemPlugin viewItemPlugin)
		{
			_viewItemPlugin = viewItemPlugin;
		}
		
		public override void Close()
		{
		}

		public override void Init()
		{
			LoadProperties(true);
			
			// The layout is assigned before the insert so that slot 0 exists. One 0 to 1000
			// rectangle means no other index is valid.
			var rectList = new List<Rectangle> { new Rectangle(0, 0, 1000, 1000) };
			ViewAndLayoutItem.Layout = rectList.ToArray();

			ViewAndLayoutItem.Name = Name;
			ViewAndLayoutItem.InsertViewItemPlugin(0, _viewItemPlugin, new Dictionary<string, string>());
		}
	}
}
