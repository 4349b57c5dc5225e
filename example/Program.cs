// Example host: does the Smart Client's part for Meldetra and no more. It initialises the plug-in,
// shows each workspace's view item in a tab of one window, and closes everything with the window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VideoOS.Platform.Client;

namespace Meldetra.Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var definition = new MeldetraDefinition();
            definition.Init();

            var tabs = new TabControl();
            var controls = new List<ViewItemWpfUserControl>();
            foreach (var workSpace in definition.WorkSpacePlugins)
            {
                workSpace.Init();
                var viewItemId = workSpace.ViewAndLayoutItem.ViewItemId(0);
                var viewItemPlugin = definition.ViewItemPlugins.First(v => v.Id == viewItemId);
                viewItemPlugin.Init();
                var control = viewItemPlugin.GenerateViewItemManager().GenerateViewItemWpfUserControl();
                control.Init();
                controls.Add(control);
                tabs.Items.Add(new TabItem { Header = workSpace.Name, Content = control });
            }

            var window = new Window { Title = definition.Name, Width = 1280, Height = 800, Content = tabs };
            window.Closed += (s, e) =>
            {
                controls.ForEach(c => c.Close());
                definition.WorkSpacePlugins.ForEach(w => w.Close());
                definition.ViewItemPlugins.ForEach(v => v.Close());
                definition.Close();
            };
            application.Run(window);
        }
    }
}
