/*
 * Exercises MQTTService end to end through a local broker. Fake edge devices answer the service's
 * request on meldetra/getconfig with a camera list on meldetra/config, and the service is created
 * for one or two ports. Tests poll the service's public state, subscribe by analytics type and
 * publish on device topics to see which messages reach AnalyticsEventOccurred. Timing rests on
 * WaitFor polling and on short sleeps after unsubscribing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Meldetra.Models;
using Meldetra.Services.MQTT;
using MQTTnet;
using MQTTnet.Client.Options;
using MQTTnet.Extensions.ManagedClient;
using Xunit;

namespace Meldetra.Tests
{
    /// <summary>
    /// Runs against the broker on 127.0.0.1:1883 that .ci/run starts; a second client plays the
    /// edge device.
    /// </summary>
    public class MqttServiceTests
    {
        /// <summary>
        /// One camera has two analytics types on separate topics, so a test can tell an LPR
        /// subscription apart from an FR one.
        /// </summary>
        private const string CameraConfig = "{\"cameraconfig\":[{\"id\":\"1\",\"name\":\"cam1\",\"ip_address\":\"127.0.0.1\",\"analytics_details\":[{\"type\":\"LPR\",\"topic\":\"meldetra/cam1/lpr\"},{\"type\":\"FR\",\"topic\":\"meldetra/cam1/fr\"}]}]}";

        /// <summary>
        /// This prefix marks the device's own readiness messages, so they are never taken for a
        /// configuration request.
        /// </summary>
        private const string Probe = "probe ";

        /// <summary>
        /// The device answers the first request for its configuration only, so a device left
        /// connected by an earlier test does not answer a later test's service. It returns once its
        /// own probe on the request topic has come back, so a service's request is not lost.
        /// </summary>
        private static IManagedMqttClient StartEdgeDevice(string configReply, int port = 1883)
        {
            // Set to 1 by the first real request; Interlocked.Exchange lets only one handler call
            // see 0 and publish the reply.
            var answered = 0;
            var probe = Probe + Guid.NewGuid();
            var listening = new ManualResetEventSlim();
            var device = new MqttFactory().CreateManagedMqttClient();
            device.UseApplicationMessageReceivedHandler(e =>
            {
                var request = Encoding.UTF8.GetString(e.ApplicationMessage.Payload);
                if (request == probe)
                {
                    listening.Set();
                }
                else if (!request.StartsWith(Probe) && Interlocked.Exchange(ref answered, 1) == 0)
                {
                    device.PublishAsync("meldetra/config", configReply);
                }
            });
            device.StartAsync(new ManagedMqttClientOptionsBuilder()
                .WithAutoReconnectDelay(TimeSpan.FromSeconds(1))
                .WithClientOptions(new MqttClientOptionsBuilder().WithClientId("edge-" + Guid.NewGuid()).WithTcpServer("127.0.0.1", port).Build())
                .Build());
            device.SubscribeAsync("meldetra/getconfig");
            // Subscribing is asynchronous, so the probe is republished every 200 milliseconds
            // until it comes back. That proves the subscription is live before any service exists.
            Assert.True(WaitFor(() =>
            {
                device.PublishAsync("meldetra/getconfig", probe);
                return listening.Wait(200);
            }));
            return device;
        }

        /// <summary>
        /// Polls every 50 milliseconds up to the timeout and then checks once more, so a condition
        /// met right at the limit still counts. Conditions may have side effects and run many
        /// times.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        private static MQTTService ConnectService(params int[] ports)
        {
            // With no ports given, DefaultIfEmpty supplies 1883, so ConnectService() makes a
            // single device entry.
            return new MQTTService(ports.DefaultIfEmpty(1883).Select(port => new EdgeDevice { IPAddress = "127.0.0.1", Port = port, Username = "operator", Password = "secret" }).ToList());
        }

        [Fact]
        public void EventsOnTheDevicesSubscribedTopicsArriveWithItsAddressUntilUnsubscribed()
        {
            var device = StartEdgeDevice(CameraConfig);
            var service = ConnectService();

            Assert.True(WaitFor(() => service.IsReady));
            Assert.Equal("cam1", service.PixCameraListFromEdgeDevices[0].Name);
            Assert.Equal("operator", service.EdgeDevicesInfo[0].UserName);
            Assert.Equal(1883, service.EdgeDevicesInfo[0].Port);

            var received = new BlockingCollection<string[]>();
            service.AnalyticsEventOccurred += (topic, payload, ip) => received.Add(new[] { topic, payload, ip });
            service.SubscribeToTopic("LPR");
            // The first publishes may precede the service's subscription, so publishing repeats
            // until one of them arrives.
            Assert.True(WaitFor(() =>
            {
                device.PublishAsync("meldetra/cam1/lpr", "{\"plate\":\"KA01\"}");
                return received.TryTake(out _, 200);
            }));

            // Only the last of these three is on a subscribed topic: cam2 is not in the
            // configuration and FR was not subscribed. So the first message taken must be KA02.
            device.PublishAsync("meldetra/cam2/lpr", "{\"plate\":\"outside\"}");
            device.PublishAsync("meldetra/cam1/fr", "{\"name\":\"not subscribed\"}");
            device.PublishAsync("meldetra/cam1/lpr", "{\"plate\":\"KA02\"}");
            Assert.True(received.TryTake(out var delivered, 5000));
            Assert.Equal(new[] { "meldetra/cam1/lpr", "{\"plate\":\"KA02\"}", "127.0.0.1" }, delivered);
            Assert.False(received.TryTake(out _, 500));

            service.UnSubscribeFromTopic("LPR");
            // The pause gives the unsubscribe time to reach the broker before the last publish.
            Thread.Sleep(500);
            device.PublishAsync("meldetra/cam1/lpr", "{\"plate\":\"KA03\"}");
            Assert.False(received.TryTake(out _, 1500));
        }

        [Fact]
        public void UnsubscribingATypeStopsEveryTopicOfThatTypeOnEveryDevice()
        {
            // The first device has no LPR topic; the second lists a camera without analytics first.
            StartEdgeDevice(CameraConfig.Replace("{\"type\":\"LPR\",\"topic\":\"meldetra/cam1/lpr\"},", ""));
            var second = StartEdgeDevice("{\"cameraconfig\":[{\"id\":\"5\",\"name\":\"cam5\",\"ip_address\":\"127.0.0.5\"}," +
                "{\"id\":\"6\",\"name\":\"cam6\",\"ip_address\":\"127.0.0.6\",\"analytics_details\":[{\"type\":\"LPR\",\"topic\":\"meldetra/cam6/lpr\"},{\"type\":\"LPR\",\"topic\":\"meldetra/cam6/lpr_plate\"}]}]}", 1884);
            var service = ConnectService(1883, 1884);
            Assert.True(WaitFor(() => service.EdgeDevicesInfo.Count == 2));

            var received = new BlockingCollection<string>();
            service.AnalyticsEventOccurred += (topic, payload, ip) => received.Add(topic);
            service.SubscribeToTopic("LPR");
            // Both topics share the LPR type, and each is confirmed by its own retry loop, so
            // every topic of a type must be subscribed.
            foreach (var topic in new[] { "meldetra/cam6/lpr", "meldetra/cam6/lpr_plate" })
            {
                Assert.True(WaitFor(() =>
                {
                    second.PublishAsync(topic, "{}");
                    return received.TryTake(out var arrived, 200) && arrived == topic;
                }));
            }

            service.UnSubscribeFromTopic("LPR");
            Thread.Sleep(500);
            // Drains retries still queued from the loops above, so only messages sent after
            // unsubscribing are counted.
            while (received.TryTake(out _)) { }
            second.PublishAsync("meldetra/cam6/lpr", "{}");
            second.PublishAsync("meldetra/cam6/lpr_plate", "{}");
            Assert.False(received.TryTake(out _, 1500));
        }

        [Fact]
        public void AConfigReplyWithoutCamerasLeavesTheServiceNotReady()
        {
            StartEdgeDevice("{\"status\":\"booting\"}");
            var service = ConnectService();

            // The device is recorded once its reply arrives, even though it lists no cameras.
            // Waiting on EdgeDevicesInfo therefore shows the reply was handled before IsReady is
            // checked.
            Assert.True(WaitFor(() => service.EdgeDevicesInfo.Count > 0));
            Assert.False(service.IsReady);
        }

        [Fact]
        public void TheCamerasOfEveryDeviceThatHasAnsweredAreKeptOnceEach()
        {
            // String replacement appends cam2, with an empty analytics list, after cam1; the
            // second device reports cam3.
            var first = StartEdgeDevice(CameraConfig.Replace("}]}]}", "}]},{\"id\":\"2\",\"name\":\"cam2\",\"ip_address\":\"127.0.0.2\",\"analytics_details\":[]}]}"));
            StartEdgeDevice(CameraConfig.Replace("cam1", "cam3"), 1884);
            var service = ConnectService(1883, 1884);

            Assert.True(WaitFor(() => service.EdgeDevicesInfo.Count == 2));
            Assert.Equal(new[] { "cam1", "cam2", "cam3" }, service.PixCameraListFromEdgeDevices.Select(camera => camera.Name).OrderBy(name => name));
            Assert.True(service.IsReady);

            // A repeated reply from the first device adds a third EdgeDevicesInfo entry, while its
            // cameras replace its earlier ones: cam2 disappears and cam1 is not duplicated.
            first.PublishAsync("meldetra/config", CameraConfig);
            Assert.True(WaitFor(() => service.EdgeDevicesInfo.Count == 3));
            Assert.Equal(new[] { "cam1", "cam3" }, service.PixCameraListFromEdgeDevices.Select(camera => camera.Name).OrderBy(name => name));
        }
    }
}
