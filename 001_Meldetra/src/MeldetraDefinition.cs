using Meldetra.Client.Configuration;
using Meldetra.Client.Reports;
using Meldetra.Factory;
using Meldetra.Logger;
using Meldetra.Models;
using Meldetra.Services.MQTT;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Meldetra
{
    public class MeldetraDefinition : PluginDefinition
    {
        /// <summary>
        /// All these IDs come from Guid.NewGuid(), so they change on every process start. Nothing
        /// that persists across sessions can refer to them.
        /// </summary>
        internal static readonly Guid MeldetraPluginId = Guid.NewGuid();
        /// <summary>
        /// The instance the host created, set when Init starts; view models created in XAML reach
        /// the plug-in's services through it.
        /// </summary>
        internal static MeldetraDefinition Instance { get; private set; }
        internal IMQTTService MQTTService { get; private set; }
        private ILogger Logger { get; set; }
        internal Config Config;
        internal CameraSettings CameraSettings;
        internal const string ConfigFile = "C:\\Program Files\\Milestone\\MIPPlugins\\Meldetra\\config.json";

        #region kind
        internal static readonly Guid MeldetraKind = Guid.NewGuid();
        #endregion

        #region Plugin Ids
        internal static readonly Guid MeldetraAnalyticsWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraAnalyticsViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraCameraMaskedWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraCameraMaskedViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraConfigWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraConfigWorkSpaceViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraCrowdingWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraCrowdingViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraDriverOnMobileWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraDriverOnMobileViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraFireAndSmokeWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraFireAndSmokeViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraFRWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraFRViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraIntruderWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraIntruderViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraLineCrossingWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraLineCrossingViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraLoitteringWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraLoitteringViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraLPRWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraLPRViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraObjectDetectionWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraObjectDetectionViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraOccupancyWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraOccupancyViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraPeopleCountWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraPeopleCountViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraRedLightViolationWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraRedLightViolationViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraReportsWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraReportsViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraSocialDistanceWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraSocialDistanceViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraSpeedViolationWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraSpeedViolationViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraThermalWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraThermalViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraVehicleClassificationWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraVehicleClassificationViewItemPluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraVehicleCountWorkSpacePluginId = Guid.NewGuid();
        internal static readonly Guid MeldetraVehicleCountViewItemPluginId = Guid.NewGuid();

        #endregion
        public override void Init()
        {
            Instance = this;
            Logger = LogManager.GetLogger(LoggerType.File);
            try
            {
                SetupExceptionHandling();
                if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
                {
                    //Read the config file
                    ReadConfig();

                    MQTTService = new MQTTService(Config.EdgeDevices);
                    
                    // If ReadConfig failed, Config is null and the line above has already thrown
                    // into the catch below, so a failed read adds no tabs at all, not even the
                    // config tab. Here a missing or empty camera list also triggers the wait for
                    // readiness, not only a service that is not ready.
                    if(MQTTService.PixCameraListFromEdgeDevices == null || MQTTService.PixCameraListFromEdgeDevices.Count == 0 || !MQTTService.IsReady)
                    {
                        // This blocks the plugin loader's thread. With count starting at 1 and
                        // stopping at 3, there are at most two 3-second sleeps, so the wait is up
                        // to about 6 seconds before giving up.
                        RetryThreeTimes(MQTTService);
                    }
                    // Only IsReady decides whether analytics tabs load. A ready service with an
                    // empty camera list still goes to the else branch and builds CameraSettings
                    // from that empty list.
                    if (!MQTTService.IsReady)
                    {
                        Logger.Log("Edge devices are not set up, Make sure that Edge devices are up and running and are configured from config tab, then launch the applicaiton", LogType.Error);
                        MessageBox.Show("Edge devices are not configured or Not ready, If not configured then add them from Config tab and Relaunch app after setting up Edge deviced", "Information", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                        
                    }
                    else
                    {
                        CameraSettings = new CameraSettings(MQTTService.PixCameraListFromEdgeDevices);
                        var viewItemPluginFactory = new ViewItemPluginFactory();
                        var workSpacePluginFactory = new WorkspacePluginFactory();
                        // Each configured analytics type gets a matching view item and workspace
                        // pair. The view item is created first because the workspace factory needs
                        // it as an argument. A duplicate type in the config adds the pair twice.
                        foreach (var type in Config.AnalyticsType)
                        {

                            var viewItemPlugin = viewItemPluginFactory.GetViewItemPlugin(type);
                            var workSpacePlugin = workSpacePluginFactory.GetWorkSpacePlugin(type, viewItemPlugin);
                            _viewItemPlugins.Add(viewItemPlugin);
                            _workSpacePlugins.Add(workSpacePlugin);

                        }

                        // The reports tab is added only when the edge devices are ready, after all
                        // analytics tabs, so it appears after them in the list order.
                        MeldetraReportsViewItemPlugin meldetraReportsViewItemPlugin = new();

                        _viewItemPlugins.Add(meldetraReportsViewItemPlugin);
                        _workSpacePlugins.Add(new MeldetraReportsPlugin(meldetraReportsViewItemPlugin));
                    }

                    
                    // The config tab sits outside the readiness check, so it stays reachable when
                    // edge devices are down. That lets the user configure them and then relaunch.
                    MeldetraConfigViewItemPlugin meldetraConfigViewItemPlugin = new();
                    _viewItemPlugins.Add(meldetraConfigViewItemPlugin);
                    _workSpacePlugins.Add(new MeldetraConfig(meldetraConfigViewItemPlugin));

                }
            }
            catch (Exception exception)
            {
                // This swallows any failure during Init, so the client keeps running. The lists
                // then hold only the plugins added before the failure.
                Logger.Log("Error in loading plugin " + exception.Message, LogType.Error, true);
            }

        }

        /// <summary>
        /// This is a recursive wait. count is the attempt number, and it returns as soon as the
        /// service reports ready or the third attempt is reached. It only polls IsReady and never
        /// asks the service to reconnect itself.
        /// </summary>
        private static void RetryThreeTimes(IMQTTService mqttService, int count = 1)
        {
            if(count == 3 || mqttService.IsReady)
            {
                return;
            }
            else
            {
                Thread.Sleep(3000);
                count++;
                RetryThreeTimes(mqttService,count);
            }
        }

        /// <summary>
        /// Read the JSON config file
        /// </summary>
        private void ReadConfig()
        {
            Logger.Log("Reading the config file : Started", LogType.Information);
            try
            {
                // The path is a fixed absolute install location. A JSON file missing there, or one
                // that fails to parse, is reported to the user in a message box and to the log,
                // and Config stays at its previous value.
                string json = System.IO.File.ReadAllText(ConfigFile);
                Config = Newtonsoft.Json.JsonConvert.DeserializeObject<Config>(json);
                Logger.Log("Reading the config file : Completed", LogType.Information);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Failed to read config.");
                Logger.Log("Error in Reading the config file " + e.Message, LogType.Error);
            }
        }


        // Called when the Plugin are being unloaded 
        //  Do not throw exceptions from this method.
        public override void Close()
        {
            Logger.Log("Plugin is closing", LogType.Information);
            // Clearing these lists empties what the ViewItemPlugins and WorkSpacePlugins
            // properties return, since both expose these same list instances.
            _viewItemPlugins.Clear();
            _workSpacePlugins.Clear();
            Logger.Log("Plugin is Closed", LogType.Information);
        }

        // A unique ID for the plugin
        public override Guid Id => MeldetraPluginId;

        // A unique ID for shared components, if there are any.  If there are no shared components then just return Guid.Empty
        public override Guid SharedNodeId => Guid.Empty;

        // Name of the plugin to use in the VMS
        public override string Name => "Meldetra";

        // The manufacturer of the plugin
        public override string Manufacturer => "Meldetra AI";

        // The plugin version
        public override string VersionString => "1.0.0.0";

        // Return a res prerentation of the plugin
        public override Image Icon => null;

        private readonly List<ViewItemPlugin> _viewItemPlugins = new();
        private readonly List<WorkSpacePlugin> _workSpacePlugins = new();

        // Called by the Plugin loader, to get all the ViewItemPlugins that exists in the plugin.
        public override List<ViewItemPlugin> ViewItemPlugins => _viewItemPlugins;

        // Called by the Plugin loader, to get all the tabs (WorkSpace) that exist in the plugin.
        public override List<WorkSpacePlugin> WorkSpacePlugins => _workSpacePlugins;

        /// <summary>
        /// These handlers are attached on every Init call and are never removed.
        /// System.Windows.Application.Current is the WPF application object, and this line throws
        /// if none exists. That exception lands in Init's catch before any plugin is added.
        /// </summary>
        private void SetupExceptionHandling()
        {
            // the following three are the most common unhandled exception entry points - there may be more
            AppDomain.CurrentDomain.UnhandledException += (s, e) => LogUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");
            System.Windows.Application.Current.DispatcherUnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
                // Setting Handled to true stops the dispatcher from tearing the client down. The
                // exception is only logged.
                e.Handled = true;
            };
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
                // Marking the exception as observed keeps an unobserved task fault from escalating
                // under runtime policies that would otherwise end the process.
                e.SetObserved();
            };
        }
        private void LogUnhandledException(Exception exception, string source)
        {
            // This fallback keeps the source name in case reading the assembly name fails. On
            // success it is replaced by the name and version, and the source label is dropped.
            string message = "Unhandled exception (" + source + ")";
            try
            {
                var assemblyName = Assembly.GetExecutingAssembly().GetName();
                message = string.Format("Unhandled exception in {0} v{1}", assemblyName.Name, assemblyName.Version);
                Logger.Log("Global error occured at : " + message, LogType.Error);
            }
            catch (Exception loggingException)
            {
                Logger.Log(string.Format("Exception in LogUnhandledException. {0}", loggingException), LogType.Error);
            }
            finally
            {
                // This runs whether or not the lookup above succeeded, so the exception itself is
                // always logged once.
                Logger.Log(string.Format("{0}. {1}", message, exception), LogType.Error);
            }
        }
    }
}
