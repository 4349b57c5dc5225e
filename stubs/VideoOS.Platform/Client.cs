// Stands in for the Smart Client's VideoOS.Platform SDK (host stand-in, no video, no management server).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VideoOS.Platform.Client
{
    /// <summary>
    /// A workspace tab; its properties are kept in memory only.
    /// </summary>
    public abstract class WorkSpacePlugin
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract bool IsSetupStateSupported { get; }

        /// <summary>
        /// The workspace's own view and layout, one per workspace.
        /// </summary>
        public ViewAndLayoutItem ViewAndLayoutItem { get; } = new ViewAndLayoutItem();

        public abstract void Init();
        public abstract void Close();

        public virtual void ViewItemConfigurationModified(int index)
        {
        }

        /// <summary>
        /// The properties are already in memory, so nothing is read.
        /// </summary>
        public void LoadProperties(bool global)
        {
        }

        public void SetProperty(string key, string value)
        {
            _properties[key] = value;
        }

        /// <summary>
        /// The properties stay in memory, so nothing is written.
        /// </summary>
        public void SaveProperties(bool global)
        {
        }
    }

    /// <summary>
    /// A workspace's layout and the view items placed in it, by index.
    /// </summary>
    public class ViewAndLayoutItem
    {
        private readonly Dictionary<int, ViewItemPlugin> _plugins = new Dictionary<int, ViewItemPlugin>();
        private readonly Dictionary<int, Dictionary<string, string>> _properties = new Dictionary<int, Dictionary<string, string>>();

        public static readonly Guid CameraBuiltinId = new Guid("8c001bda-e7af-44a7-b9d9-a085d9308269");

        public Rectangle[] Layout { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Places the plugin and its properties at index, replacing what was there.
        /// </summary>
        public void InsertViewItemPlugin(int index, ViewItemPlugin viewItemPlugin, Dictionary<string, string> properties)
        {
            _plugins[index] = viewItemPlugin;
            _properties[index] = properties;
        }

        /// <summary>
        /// The Id of the plugin at index, or Guid.Empty when there is none.
        /// </summary>
        public Guid ViewItemId(int index)
        {
            return _plugins.TryGetValue(index, out var plugin) ? plugin.Id : Guid.Empty;
        }

        /// <summary>
        /// The properties at index as key=value pairs joined by ';', or empty when there are none.
        /// </summary>
        public string ViewItemConfigurationString(int index)
        {
            if (!_properties.TryGetValue(index, out var properties) || properties == null)
            {
                return string.Empty;
            }
            return string.Join(";", properties.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// A kind of view item; the host asks it for a manager per view item shown.
    /// </summary>
    public abstract class ViewItemPlugin
    {
        public abstract Guid Id { get; }
        public abstract Image Icon { get; }
        public abstract string Name { get; }

        public virtual bool HideSetupItem => false;

        public abstract ViewItemManager GenerateViewItemManager();
        public abstract void Init();
        public abstract void Close();
    }

    /// <summary>
    /// Creates the user control of one view item.
    /// </summary>
    public abstract class ViewItemManager
    {
        protected ViewItemManager(string type)
        {
        }

        public abstract ViewItemWpfUserControl GenerateViewItemWpfUserControl();
    }

    /// <summary>
    /// The WPF content of a view item.
    /// </summary>
    public class ViewItemWpfUserControl : System.Windows.Controls.UserControl
    {
        public virtual bool ShowToolbar => true;

        public virtual void Init()
        {
        }

        public virtual void Close()
        {
        }
    }

    /// <summary>
    /// A camera viewer that shows no video; its settings are only kept.
    /// </summary>
    public class ImageViewerWpfControl : System.Windows.Controls.UserControl
    {
        public FQID CameraFQID { get; set; }
        public bool EnableVisibleHeader { get; set; }
        public bool EnableVisibleLiveIndicator { get; set; }
        public bool EnableMousePtzEmbeddedHandler { get; set; }
        public bool MaintainImageAspectRatio { get; set; }
        public bool EnableVisibleTimestamp { get; set; }
        public bool AdaptiveStreaming { get; set; }
        public bool EnableDigitalZoom { get; set; }
        public bool ShowImageViewer { get; set; }

        /// <summary>
        /// Nothing to prepare: no video is shown.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Nothing to connect to: there is no recording server.
        /// </summary>
        public void Connect()
        {
        }
    }
}
