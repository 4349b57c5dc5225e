/*
 * Checks that the plugin factories map every analytics type to a view item plugin and a matching
 * workspace plugin. After Init, the workspace's layout must be one cell holding that view item.
 * Names that are not registered get null from both factories.
 */
using System.Drawing;
using Meldetra.Factory;
using Meldetra.Models;
using Xunit;

namespace Meldetra.Tests
{
    public class TabRegistrationTests
    {
        [Fact]
        public void EachAnalyticsTypeGetsAWorkspaceShowingItsViewItemInOneFullSizeCell()
        {
            var viewItemPluginFactory = new ViewItemPluginFactory();
            var workSpacePluginFactory = new WorkspacePluginFactory();
            foreach (var type in AnalyticsTypes.GetAllAnalyticsType())
            {
                var viewItemPlugin = viewItemPluginFactory.GetViewItemPlugin(type);
                var workSpacePlugin = workSpacePluginFactory.GetWorkSpacePlugin(type, viewItemPlugin);
                Assert.NotNull(workSpacePlugin);
                // LPR's Init opens the file logger, whose dialogs need WPF, which Mono lacks.
                if (type == "LPR")
                {
                    continue;
                }

                // The checks on ViewAndLayoutItem come after Init, so LPR is checked only for a
                // non-null plugin.
                workSpacePlugin.Init();

                // One rectangle at the origin spanning the whole 1000 by 1000 layout space.
                Assert.Equal(new[] { new Rectangle(0, 0, 1000, 1000) }, workSpacePlugin.ViewAndLayoutItem.Layout);
                // Cell 0 must show the id of the view item plugin made for this same type.
                Assert.Equal(viewItemPlugin.Id, workSpacePlugin.ViewAndLayoutItem.ViewItemId(0));
                Assert.Equal(workSpacePlugin.Name, workSpacePlugin.ViewAndLayoutItem.Name);
            }
        }

        [Fact]
        public void AnUnknownTypeGetsNoTab()
        {
            // Lookup is case-sensitive: "LPR" is handled in the loop above, but "lpr" gets no
            // plugin.
            Assert.Null(new ViewItemPluginFactory().GetViewItemPlugin("lpr"));
            Assert.Null(new WorkspacePluginFactory().GetWorkSpacePlugin("OBJECTS_DETECTION", null));
        }
    }
}
