/*
 * Registers the Meldetra plug-in with the VMS host and, in the Smart Client only, builds its tabs.
 * Init reads a JSON config from a fixed path, starts an MQTT service for the configured edge
 * devices and waits briefly for it to become ready. When the service is ready, Init makes a view
 * item plug-in and a workspace plug-in for each configured analytics type, then a reports pair.
 * The config pair is added whether or not the service is ready. The host reads the resulting lists
 * through ViewItemPlugins and WorkSpacePlugins, and global exception hooks log anything that
 * escapes.
 */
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
        /// These IDs are fixed, so the views and settings that the host saved with them resolve
        /// again after a restart.
        /// </summary>
        internal static readonly Guid MeldetraPluginId = new Guid("aa540ff9-c716-40ff-83bb-fa2fb08502ea");
        /// <summary>
        /// The instance the host created, set when Init starts; view models created in XAML reach
        /// the plug-in's services through it.
        /// </summary>
        internal static MeldetraDefinition Instance { get; private set; }
        /// <summary>
        /// Assigned only in Init's Smart Client branch, so in any other host environment it stays
        /// null.
        /// </summary>
        internal IMQTTService MQTTService { get; private set; }
        private ILogger Logger { get; set; }
        /// <summary>
        /// Set by ReadConfig, which falls back to an empty Config when reading fails; Init reads
        /// its EdgeDevices and AnalyticsType lists.
        /// </summary>
        internal Config Config;
        /// <summary>
        /// Built from the camera list that the MQTT service reports, and only when that service is
        /// ready; otherwise it stays null.
        /// </summary>
        internal CameraSettings CameraSettings;
        internal const string ConfigFile = "C:\\Program Files\\Milestone\\MIPPlugins\\Meldetra\\config.json";

        #region kind
        internal static readonly Guid MeldetraKind = new Guid("611ee7ba-7526-4e12-b3b3-1b318faa2c76");
        #endregion

        #region Plugin Ids
        internal static readonly Guid MeldetraAnalyticsWorkSpacePluginId = new Guid("e3b23e02-1d24-4432-b840-526defd9460e");
        internal static readonly Guid MeldetraAnalyticsViewItemPluginId = new Guid("9234114e-bfa7-48c7-8326-95e907d937b8");
        internal static readonly Guid MeldetraCameraMaskedWorkSpacePluginId = new Guid("aa915249-019f-47e5-9bd7-733beccb8609");
        internal static readonly Guid MeldetraCameraMaskedViewItemPluginId = new Guid("261f40fc-cc0c-405e-aa23-ec79803df6b4");
        internal static readonly Guid MeldetraConfigWorkSpacePluginId = new Guid("79a9650c-6f62-4f27-bcd4-dbf74b909864");
        internal static readonly Guid MeldetraConfigWorkSpaceViewItemPluginId = new Guid("9cbdf8ad-0bae-4640-85dd-11be75afc393");
        internal static readonly Guid MeldetraCrowdingWorkSpacePluginId = new Guid("1436c90d-d46b-42f7-9c8c-eef142170bf6");
        internal static readonly Guid MeldetraCrowdingViewItemPluginId = new Guid("c720568a-6e61-466b-97af-6bf40a45c6a1");
        internal static readonly Guid MeldetraDriverOnMobileWorkSpacePluginId = new Guid("51034d6e-39b9-4f82-b37e-9d568119fc8a");
        internal static readonly Guid MeldetraDriverOnMobileViewItemPluginId = new Guid("396aced7-ad3d-417c-997e-cd92c729936b");
        internal static readonly Guid MeldetraFireAndSmokeWorkSpacePluginId = new Guid("fd5dfc6e-f2a1-4b72-901c-3e91f37b02fd");
        internal static readonly Guid MeldetraFireAndSmokeViewItemPluginId = new Guid("e69f9ce4-3b35-499c-a0b4-56e3c1ecad2b");
        internal static readonly Guid MeldetraFRWorkSpacePluginId = new Guid("8c4a8d8d-b685-43e0-a6aa-7258f18d4dc1");
        internal static readonly Guid MeldetraFRViewItemPluginId = new Guid("aa39dd8e-fe9a-45fe-bdad-a3b137779954");
        internal static readonly Guid MeldetraIntruderWorkSpacePluginId = new Guid("d5875b6f-0e0e-4c35-b162-81c74eb40f58");
        internal static readonly Guid MeldetraIntruderViewItemPluginId = new Guid("5146259a-9c70-459c-801a-e247a9080de5");
        internal static readonly Guid MeldetraLineCrossingWorkSpacePluginId = new Guid("c6844253-1792-45bd-b297-98637dc971ed");
        internal static readonly Guid MeldetraLineCrossingViewItemPluginId = new Guid("1d4acf57-ee15-4bf9-84bf-172d279274d1");
        internal static readonly Guid MeldetraLoitteringWorkSpacePluginId = new Guid("987fd691-f76c-4628-a384-cb61048a64ca");
        internal static readonly Guid MeldetraLoitteringViewItemPluginId = new Guid("5fc7742c-9779-4ae1-8632-89573d4c4b71");
        internal static readonly Guid MeldetraLPRWorkSpacePluginId = new Guid("8743c761-06b6-4ae3-8941-86f6fac59b69");
        internal static readonly Guid MeldetraLPRViewItemPluginId = new Guid("428f7b33-7605-478f-811b-cfbf03635154");
        internal static readonly Guid MeldetraObjectDetectionWorkSpacePluginId = new Guid("f5cd996f-0fe5-4430-ae75-08adfd32725d");
        internal static readonly Guid MeldetraObjectDetectionViewItemPluginId = new Guid("db44a578-980e-456f-bad5-05a2750abd28");
        internal static readonly Guid MeldetraOccupancyWorkSpacePluginId = new Guid("db3c5181-5c7b-4b9e-ab80-5a86540c75ac");
        internal static readonly Guid MeldetraOccupancyViewItemPluginId = new Guid("ca79bf8d-25f6-4b2a-9b09-8639ee4c4faa");
        internal static readonly Guid MeldetraPeopleCountWorkSpacePluginId = new Guid("0831c583-355c-4cc4-9357-52a662956e9f");
        internal static readonly Guid MeldetraPeopleCountViewItemPluginId = new Guid("7961a107-526b-49ed-afd3-68951c7a4c89");
        internal static readonly Guid MeldetraRedLightViolationWorkSpacePluginId = new Guid("3ccb2839-fd9b-4b92-80af-b92e62a4cd02");
        internal static readonly Guid MeldetraRedLightViolationViewItemPluginId = new Guid("bce583c0-487b-4eeb-ae6b-2d16ab1b1907");
        internal static readonly Guid MeldetraReportsWorkSpacePluginId = new Guid("4f34c5e3-9189-495a-804b-0d20b577891b");
        internal static readonly Guid MeldetraReportsViewItemPluginId = new Guid("f68b08e6-6907-4824-acc3-5ffc2bcaae19");
        internal static readonly Guid MeldetraSocialDistanceWorkSpacePluginId = new Guid("2b97fedc-de6e-4d05-967e-d441bc5c06b3");
        internal static readonly Guid MeldetraSocialDistanceViewItemPluginId = new Guid("8dfd2a03-150e-4046-81c3-4969c8616eab");
        internal static readonly Guid MeldetraSpeedViolationWorkSpacePluginId = new Guid("05e9e93d-2739-40b2-8aaa-88b9047c0a2b");
        internal static readonly Guid MeldetraSpeedViolationViewItemPluginId = new Guid("c0b8514e-c81e-4993-958c-8a1c3f36dc3b");
        internal static readonly Guid MeldetraThermalWorkSpacePluginId = new Guid("712d6274-e676-4eed-b333-0987aa27eaa6");
        internal static readonly Guid MeldetraThermalViewItemPluginId = new Guid("c7849f4c-aab7-4ac1-be1e-94769379e7e0");
        internal static readonly Guid MeldetraVehicleClassificationWorkSpacePluginId = new Guid("a26af092-b985-4b13-9bfb-1688c43ecde1");
        internal static readonly Guid MeldetraVehicleClassificationViewItemPluginId = new Guid("628e3fb6-5688-4c84-9fbe-8866eeb4a66d");
        internal static readonly Guid MeldetraVehicleCountWorkSpacePluginId = new Guid("3b207021-72bb-4af7-939a-d6b48aab82ac");
        internal static readonly Guid MeldetraVehicleCountViewItemPluginId = new Guid("98fa20b0-8439-4859-b9e1-33ec310b332a");

        #endregion
        public override void Init()
        {
            // Set before anything else, so Instance is available even if a later step throws and
            // the catch below runs.
            Instance = this;
            // Created outside the try so that the catch block has a logger to write to.
            Logger = LogManager.GetLogger(LoggerType.File);
            try
            {
                // The hooks are installed before config reading and MQTT setup, so exceptions that
                // escape later work outside this try are still logged.
                SetupExceptionHandling();
                if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
                {
                    //Read the config file
                    ReadConfig();

                    // Built from Config.EdgeDevices before any readiness check; the checks below
                    // only read its camera list and IsReady.
                    MQTTService = new MQTTService(Config.EdgeDevices);
                    
                    // If ReadConfig failed, Config is empty: no edge device is connected and only
                    // the config tab is added. Here a missing or empty camera list also triggers
                    // the wait for readiness, not only a service that is not ready.
                    if(MQTTService.PixCameraListFromEdgeDevices == null || MQTTService.PixCameraListFromEdgeDevices.Count == 0 || !MQTTService.IsReady)
                    {
                        // Blocks the host's loading thread for up to two 3-second sleeps, about 6
                        // seconds in all, while polling IsReady.
                        RetryThreeTimes(MQTTService);
                    }
                    // Readiness is checked again after the waits, and only a ready service leads
                    // to analytics and reports tabs being created.
                    if (!MQTTService.IsReady)
                    {
                        Logger.Log("Edge devices are not set up, Make sure that Edge devices are up and running and are configured from config tab, then launch the applicaiton", LogType.Error);
                        MessageBox.Show("Edge devices are not configured or Not ready, If not configured then add them from Config tab and Relaunch app after setting up Edge deviced", "Information", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                        
                    }
                    else
                    {
                        // Camera settings are taken from the camera list that the edge devices
                        // reported during startup.
                        CameraSettings = new CameraSettings(MQTTService.PixCameraListFromEdgeDevices);
                        var viewItemPluginFactory = new ViewItemPluginFactory();
                        var workSpacePluginFactory = new WorkspacePluginFactory();
                        // Adds one view item plug-in and one workspace plug-in per analytics type,
                        // in config order, and hands each workspace its view item plug-in, so both
                        // lists grow in step. A type listed twice in the config adds its pair
                        // twice.
                        foreach (var type in Config.AnalyticsType)
                        {

                            var viewItemPlugin = viewItemPluginFactory.GetViewItemPlugin(type);
                            var workSpacePlugin = workSpacePluginFactory.GetWorkSpacePlugin(type, viewItemPlugin);
                            _viewItemPlugins.Add(viewItemPlugin);
                            _workSpacePlugins.Add(workSpacePlugin);

                        }

                        // The reports pair comes after all analytics pairs and is added only when
                        // the service is ready.
                        MeldetraReportsViewItemPlugin meldetraReportsViewItemPlugin = new();

                        _viewItemPlugins.Add(meldetraReportsViewItemPlugin);
                        _workSpacePlugins.Add(new MeldetraReportsPlugin(meldetraReportsViewItemPlugin));
                    }

                    
                    // Added whether or not the service is ready, so edge devices can still be
                    // configured when none respond.
                    MeldetraConfigViewItemPlugin meldetraConfigViewItemPlugin = new();
                    _viewItemPlugins.Add(meldetraConfigViewItemPlugin);
                    _workSpacePlugins.Add(new MeldetraConfig(meldetraConfigViewItemPlugin));

                }
            }
            catch (Exception exception)
            {
                // Any exception from setup ends Init here, and whatever plug-ins were added before
                // it stay in the lists.
                Logger.Log("Error in loading plugin " + exception.Message, LogType.Error, true);
            }

        }

        /// <summary>
        /// Polls IsReady recursively with a 3-second sleep between checks and stops once the
        /// service is ready or count reaches 3. From the default count of 1, IsReady is read at
        /// counts 1 and 2, with a sleep after each. At 3 the method returns without reading it, so
        /// it sleeps at most twice (6 seconds) and leaves the final check to the caller.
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
                // and Config is left empty, so that Init still adds the config tab.
                string json = System.IO.File.ReadAllText(ConfigFile);
                Config = Newtonsoft.Json.JsonConvert.DeserializeObject<Config>(json);
                Logger.Log("Reading the config file : Completed", LogType.Information);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Failed to read config.");
                Logger.Log("Error in Reading the config file " + e.Message, LogType.Error);
                Config = new Config();
            }
        }


        // Called when the Plugin are being unloaded 
        //  Do not throw exceptions from this method.
        public override void Close()
        {
            Logger.Log("Plugin is closing", LogType.Information);
            // Init only appends to these lists, so clearing them here keeps a later Init from
            // adding a second set. Instance, the MQTT service and the config are left as they are.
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

        /// <summary>
        /// Created with the object, so the two properties below never return null. Both stay empty
        /// until Init fills them, and the host is given these same list instances.
        /// </summary>
        private readonly List<ViewItemPlugin> _viewItemPlugins = new();
        private readonly List<WorkSpacePlugin> _workSpacePlugins = new();

        // Called by the Plugin loader, to get all the ViewItemPlugins that exists in the plugin.
        public override List<ViewItemPlugin> ViewItemPlugins => _viewItemPlugins;

        // Called by the Plugin loader, to get all the tabs (WorkSpace) that exist in the plugin.
        public override List<WorkSpacePlugin> WorkSpacePlugins => _workSpacePlugins;

        /// <summary>
        /// Adds a new set of handlers on every call, each logging through LogUnhandledException.
        /// The AppDomain handler only logs, because that event cannot stop the process from
        /// terminating.
        /// </summary>
        private void SetupExceptionHandling()
        {
            // the following three are the most common unhandled exception entry points - there may be more
            AppDomain.CurrentDomain.UnhandledException += (s, e) => LogUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");
            // Marking the exception handled keeps WPF's dispatcher from treating it as fatal, so
            // the UI thread goes on after it is logged.
            System.Windows.Application.Current.DispatcherUnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
                e.Handled = true;
            };
            // SetObserved marks the faulted task's exception as observed after logging, so the
            // runtime does not escalate it.
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
                e.SetObserved();
            };
        }
        /// <summary>
        /// Builds a header line, and in finally always logs it together with the full exception
        /// text, even if building the header failed. When the assembly lookup succeeds, the header
        /// names the assembly and its version in place of source, so source appears only if that
        /// lookup throws. The success path also logs a separate line with the header alone.
        /// </summary>
        private void LogUnhandledException(Exception exception, string source)
        {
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
                Logger.Log(string.Format("{0}. {1}", message, exception), LogType.Error);
            }
        }
    }
}
