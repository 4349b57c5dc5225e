/*
 * Checks that AnalyticsEventFactory turns a lowercase analytics type and a JSON payload into a
 * typed event object. It also checks that the object maps back to its type key, and that an
 * unknown type gives null.
 */
using Meldetra.Factory;
using Meldetra.Models;
using Meldetra.Models.Events;
using Xunit;

namespace Meldetra.Tests
{
    public class AnalyticsEventFactoryTests
    {
        private readonly AnalyticsEventFactory _factory = new AnalyticsEventFactory();

        [Fact]
        public void EveryAnalyticsTypeReadFromATopicSegmentMapsBackToItsKey()
        {
            foreach (var key in AnalyticsTypes.GetAllAnalyticsType())
            {
                // Lowercasing the key stands for the type as it appears in a topic segment, and an
                // empty JSON object must still yield an event.
                var analyticsEvent = _factory.GetEventObject(key.ToLower(), "{}");

                Assert.Equal(key, _factory.GetAnalyticsType(analyticsEvent));
            }
        }

        [Fact]
        public void AnUnknownTypeGivesNoEvent()
        {
            Assert.Null(_factory.GetEventObject("objects_detection", "{}"));
        }

        [Fact]
        public void LprPayloadFieldsAreRead()
        {
            // Snake_case fields map to differently named properties, for example tracker_id to
            // VehicleId and plate to VehicleNumber.
            var lpr = (LPREvent)_factory.GetEventObject("lpr", "{\"tracker_id\":7,\"plate\":\"KA01AB1234\",\"v_image\":\"/v/7.jpg\",\"lpimage\":\"/p/7.jpg\",\"camera_name\":\"cam1\"}");

            Assert.Equal(7, lpr.VehicleId);
            Assert.Equal("KA01AB1234", lpr.VehicleNumber);
            Assert.Equal("/v/7.jpg", lpr.VehicleImage);
            Assert.Equal("/p/7.jpg", lpr.LPImage);
            Assert.Equal("cam1", lpr.CameraName);
        }

        [Fact]
        public void CrowdingMessageKeepsEveryCrowdingEntry()
        {
            // The nested crowding entries keep their order, so index 0 is the gate entry with
            // status 1.
            var crowding = (CrowdingEventMQTT)_factory.GetEventObject("crowding", "{\"cam_id\":3,\"crowding\":[{\"name\":\"gate\",\"status\":1},{\"name\":\"hall\",\"status\":0}]}");

            Assert.Equal(3, crowding.CameraId);
            Assert.Equal(new[] { "gate", "hall" }, crowding.CrowdingDetails.ConvertAll(c => c.Name));
            Assert.Equal(1, crowding.CrowdingDetails[0].Status);
        }
    }
}
