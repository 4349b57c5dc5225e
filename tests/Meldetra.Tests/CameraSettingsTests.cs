/*
 * Tests the mapping step of CameraSettings on its own. An instance is made without its
 * constructor, and reflection fills its edge camera list, its database URI-to-id map and its
 * server camera list. The private MapIpAddressAndFqid is then invoked, after which
 * AnalyticsCameras must hold one camera per edge camera, tied to the server item whose URI host
 * equals the camera's address.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Meldetra.Models;
using Meldetra.Services.MQTT;
using VideoOS.Platform;
using Xunit;

namespace Meldetra.Tests
{
    /// <summary>
    /// The constructor needs the file logger (WPF), the host's server item and its SQL Server, so
    /// the mapping runs on the lists those would have filled.
    /// </summary>
    public class CameraSettingsTests
    {
        private static void SetField(object target, string name, object value)
        {
            // GetField gives null for a missing or renamed field, so a rename shows up here as a
            // NullReferenceException rather than as an assertion failure.
            typeof(CameraSettings).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        [Fact]
        public void EdgeCamerasAreMappedToTheServerCamerasWhoseUriHostIsTheirAddress()
        {
            Guid bareId = Guid.NewGuid(), wrongId = Guid.NewGuid(), rightId = Guid.NewGuid();
            var settings = (CameraSettings)FormatterServices.GetUninitializedObject(typeof(CameraSettings));
            SetField(settings, "pixCameraListFromEdgeDevices", new List<Cameraconfig>
            {
                new Cameraconfig { Id = "0", Name = "bare", IpAddress = "10.0.0.9" },
                new Cameraconfig { Id = "1", Name = "gate", IpAddress = "10.0.0.1", AnalyticsDetails = new List<AnalyticsDetail> { new AnalyticsDetail { Type = "LPR" } } }
            });
            SetField(settings, "_databaseCameras", new Dictionary<string, string>
            {
                { "http://10.0.0.12:80/", wrongId.ToString() },
                { "http://10.0.0.1:80/", rightId.ToString() },
                { "http://10.0.0.9/", bareId.ToString() }
            });
            SetField(settings, "_allCamerasInMilestone", new List<Item>
            {
                new Item { FQID = new FQID { ObjectId = bareId } },
                new Item { FQID = new FQID { ObjectId = wrongId } },
                new Item { FQID = new FQID { ObjectId = rightId } }
            });
            // No field initializers ran on the uninitialized object, so the output list must be
            // set before the mapping adds to it.
            typeof(CameraSettings).GetProperty(nameof(CameraSettings.AnalyticsCameras)).SetValue(settings, new List<Camera>());

            typeof(CameraSettings).GetMethod("MapIpAddressAndFqid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, null);

            Assert.Equal(new[] { "bare", "gate" }, settings.AnalyticsCameras.ConvertAll(camera => camera.Name));
            Assert.Empty(settings.AnalyticsCameras[0].AnalyticsEnabled);
            Assert.Equal(rightId, settings.AnalyticsCameras[1].FQID.ObjectId);
            Assert.Equal(new[] { "LPR" }, settings.AnalyticsCameras[1].AnalyticsEnabled);
        }
    }
}
