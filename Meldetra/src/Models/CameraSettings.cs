/*
 * Builds the list of analytics cameras by joining three sources: the camera configs passed in, the
 * hardware URIs and device ids read from the server's SQL database, and the camera items in the
 * platform's configuration tree. The constructor runs the database read, the tree walk and then
 * the mapping, in that order, because the mapping needs both lookup tables filled. Each step
 * catches and logs its own exceptions, so a failure leaves AnalyticsCameras partly filled or empty
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Meldetra.Logger;
using Meldetra.Services.MQTT;
using VideoOS.Platform;

namespace Meldetra.Models
{
    public class CameraSettings
    {
        /// <summary>
        /// A new list filled from the constructor argument, so adding to or removing from the
        /// caller's list later does not change the mapping.
        /// </summary>
        private readonly List<Cameraconfig> pixCameraListFromEdgeDevices;
        /// <summary>
        /// Maps each hardware URI to its device object id, both held as strings.
        /// </summary>
        private readonly Dictionary<string, string> _databaseCameras;
        private readonly List<Item> _allCamerasInMilestone;
        private ILogger Logger { get; }
        /// <summary>
        /// Stays empty if the server item is missing or has no children.
        /// </summary>
        public List<Camera> AnalyticsCameras { get; private set; }

        public CameraSettings(List<Cameraconfig> pixCameraList)
        {
            Logger = LogManager.GetLogger(LoggerType.File);
            try
            {
                pixCameraListFromEdgeDevices = new List<Cameraconfig>();
                // A null pixCameraList makes AddRange throw; the catch logs it, and
                // AnalyticsCameras and the lookup tables stay null.
                pixCameraListFromEdgeDevices.AddRange(pixCameraList);
                _allCamerasInMilestone = new List<Item>();
                AnalyticsCameras = new List<Camera>();
                _databaseCameras = new Dictionary<string, string>();
                // The server item is the root of the tree walk, and its hostname also names the
                // SQL server queried below.
                var serverItem = Configuration.Instance.GetItem(Configuration.Instance.ServerFQID);
                if (serverItem != null && serverItem.HasChildren != HasChildren.No)
                {
                    GetDevicesFromDatabase(serverItem.FQID.ServerId.ServerHostname);
                    FindAllCameras(serverItem.GetChildren(), _allCamerasInMilestone);
                    MapIpAddressAndFqid();
                }
            }
            catch (Exception ex)
            {
                EnvironmentManager.Instance.Log(true, "CameraSettings", "Failed to get camera settings. " + ex.Message);
            }
        }

        /// <summary>
        /// Recursive depth-first walk: non-folder camera items are collected once per object id,
        /// folders are entered, and any other item is ignored. A failure inside one folder is
        /// caught at that level, so cameras already found are kept and the parent level goes on
        /// with its loop.
        /// </summary>
        private void FindAllCameras(List<Item> top, List<Item> cameras)
        {
            try
            {
                if (top != null)
                {
                    foreach (var item in top)
                    {
                        if (item.FQID.FolderType == FolderType.No && item.FQID.Kind == Kind.Camera)
                        {
                            // A camera reached through two folders is added only once.
                            if (!cameras.Any(c => c.FQID.ObjectId.Equals(item.FQID.ObjectId)))
                            {
                                cameras.Add(item);
                            }
                        }
                        else if (item.FQID.FolderType != FolderType.No)
                        {
                            FindAllCameras(item.GetChildren(), cameras);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EnvironmentManager.Instance.Log(true, "CameraSettings", "Failed to find the cameras. " + ex.Message);
            }
        }

        private void GetDevicesFromDatabase(string serverName)
        {
            try
            {
                using (var con = new SqlConnection())
                {
                    con.ConnectionString = $"Server={serverName};Database=Surveillance;Trusted_Connection=true";
                    con.Open();
                    SqlCommand cmd = new SqlCommand("select h.URI as URI, d.IDDevice as ObjectID " +
                                                    "from Hardware h, Devices d where h.IDHardware = d.IDHardware " +
                                                    "and d.DeviceType = 'Camera'", con);
                    DataTable dt = new DataTable();

                    using (var adapter = new SqlDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                    }

                    con.Close();

                    foreach (DataRow dr in dt.Rows)
                    {
                        // When a URI appears twice, the first row's object id is kept and later
                        // rows are dropped.
                        if (!_databaseCameras.ContainsKey(dr["URI"].ToString()))
                        {
                            _databaseCameras.Add(dr["URI"].ToString(), dr["ObjectID"].ToString());
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EnvironmentManager.Instance.Log(true, "CameraSettings", "Failed to read cameras from database. " + ex.Message);
            }
        }

        /// <summary>
        /// A camera is added once per IP address, and only if some database URI has that IP as its
        /// host and the matching object id is also in the camera tree.
        /// </summary>
        private void MapIpAddressAndFqid()
        {
            try
            {
                foreach (var cameraSetting in pixCameraListFromEdgeDevices)
                {
                    // Skips a config whose IP is already mapped, so duplicate IPs in the input
                    // give one camera. Also skips a config whose IP matches no database URI host.
                    if (!AnalyticsCameras.Any(c => c.IpAddress.Equals(cameraSetting.IpAddress)) &&
                        _databaseCameras.Any(mc => IsUriOfIpAddress(mc.Key, cameraSetting.IpAddress)))
                    {
                        // If several hardware URIs share this host, the first one in dictionary
                        // enumeration order supplies the object id.
                        var objectId = _databaseCameras.FirstOrDefault(key => IsUriOfIpAddress(key.Key, cameraSetting.IpAddress))
                            .Value;
                        // A device that is in the database but not in the configuration tree is
                        // not added.
                        if (_allCamerasInMilestone.Any(ac => ac.FQID.Contains(objectId)))
                        {
                            var fqid = _allCamerasInMilestone
                                .FirstOrDefault(camera => camera.FQID.Contains(objectId)).FQID;
                            var analyticsEnabled = new List<string>();
                            // A null AnalyticsDetails gives an empty list, so the camera is still
                            // added but with no analytics enabled. Type strings are copied as
                            // given.
                            foreach (var detail in cameraSetting.AnalyticsDetails ?? new List<AnalyticsDetail>())
                            {
                                analyticsEnabled.Add(detail.Type);
                            }

                            AnalyticsCameras.Add(new Camera(cameraSetting.IpAddress, fqid, cameraSetting.Name,
                                analyticsEnabled, cameraSetting.Id));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EnvironmentManager.Instance.Log(true, "CameraSettings", "Failed to map cameras. " + ex.Message);
            }
        }

        /// <summary>
        /// True when the hardware URI's host is the IP address itself, so 10.0.0.1 does not match
        /// http://10.0.0.12/.
        /// </summary>
        private static bool IsUriOfIpAddress(string uri, string ipAddress)
        {
            return Uri.TryCreate(uri, UriKind.Absolute, out var hardwareUri) && hardwareUri.Host == ipAddress;
        }
    }

    /// <summary>
    /// One mapped camera: the IP, name and id come from the edge config, the FQID from the
    /// configuration tree, and views match the analytics keys against AnalyticsTypes constants.
    /// </summary>
    public class Camera
    {
        public string Name { get; }
        public string IpAddress { get; }

        public List<string> AnalyticsEnabled { get; } 
        public FQID FQID { get; }

        public string Id { get; }

        public Camera(string ipAddress, FQID fqid, string name, List<string> analyticsEnabled, string id)
        {
            IpAddress = ipAddress;
            FQID = fqid;
            Name = name;
            AnalyticsEnabled = analyticsEnabled;
            Id = id;
        }
    }
    
}
