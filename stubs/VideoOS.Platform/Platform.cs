// Stands in for the Smart Client's VideoOS.Platform SDK (host stand-in, no video, no management server).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace VideoOS.Platform
{
    /// <summary>
    /// The plug-in's entry point, loaded by the host.
    /// </summary>
    public abstract class PluginDefinition
    {
        public abstract Guid Id { get; }
        public abstract Guid SharedNodeId { get; }
        public abstract string Name { get; }
        public abstract string Manufacturer { get; }
        public abstract string VersionString { get; }
        public abstract Image Icon { get; }
        public abstract List<ViewItemPlugin> ViewItemPlugins { get; }
        public abstract List<WorkSpacePlugin> WorkSpacePlugins { get; }
        public abstract void Init();
        public abstract void Close();
    }

    public enum EnvironmentType
    {
        SmartClient
    }

    public enum Mode
    {
        ClientLive,
        ClientPlayback
    }

    /// <summary>
    /// The host environment: always the Smart Client in live mode.
    /// </summary>
    public class EnvironmentManager
    {
        public static EnvironmentManager Instance { get; } = new EnvironmentManager();

        private EnvironmentManager()
        {
        }

        public EnvironmentType EnvironmentType => EnvironmentType.SmartClient;

        public Mode Mode => Mode.ClientLive;

        /// <summary>
        /// No one answers: the result is always empty.
        /// </summary>
        public Collection<object> SendMessage(Message message)
        {
            return new Collection<object>();
        }

        /// <summary>
        /// Writes one line to Trace.
        /// </summary>
        public void Log(bool error, string source, string message)
        {
            Trace.WriteLine((error ? "Error " : "Info ") + source + ": " + message);
        }
    }

    /// <summary>
    /// The management server's configuration; there is no server, so no item is found.
    /// </summary>
    public class Configuration
    {
        public static Configuration Instance { get; } = new Configuration();

        private Configuration()
        {
        }

        public FQID ServerFQID { get; } = new FQID();

        public Item GetItem(FQID fqid)
        {
            return null;
        }
    }

    /// <summary>
    /// A node of the server's item tree.
    /// </summary>
    public class Item
    {
        public HasChildren HasChildren { get; set; }
        public FQID FQID { get; set; } = new FQID();

        public List<Item> GetChildren()
        {
            return new List<Item>();
        }
    }

    public enum HasChildren
    {
        No
    }

    public enum FolderType
    {
        No
    }

    public static class Kind
    {
        public static readonly Guid Camera = new Guid("24d1aefd-ce19-4fd2-b3d4-25fbf8550006");
    }

    /// <summary>
    /// Identifies an item on a server.
    /// </summary>
    public class FQID
    {
        public ServerId ServerId { get; set; } = new ServerId();
        public FolderType FolderType { get; set; }
        public Guid Kind { get; set; }
        public Guid ObjectId { get; set; }

        /// <summary>
        /// True when id is ObjectId written as a string, in any case.
        /// </summary>
        public bool Contains(string id)
        {
            return string.Equals(ObjectId.ToString(), id, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class ServerId
    {
        public string ServerType { get; set; } = string.Empty;
        public string ServerHostname { get; set; } = string.Empty;
    }
}
