/*
 * Checks that the storage service writes base64 image strings as text files under a root folder
 * and returns paths relative to that root. Each test instance gets its own folder, which is passed
 * into the constructor and deleted recursively with everything in it by Dispose, so no test sees
 * another's files.
 */
using System;
using System.IO;
using Meldetra.Factory;
using Meldetra.Models.Events;
using Meldetra.Services;
using Xunit;

namespace Meldetra.Tests
{
    public class StorageServiceTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder name unique for each test instance.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "meldetra-storage-" + Guid.NewGuid());
        private readonly StorageService _storage;

        public StorageServiceTests()
        {
            _storage = new StorageService(new AnalyticsEventFactory(), _root);
        }

        public void Dispose() => Directory.Delete(_root, true);

        [Fact]
        public void EventImageIsStoredUnderTodayAndItsTypeAndFoundAgainFromTheRelativePath()
        {
            var relativePath = _storage.GetRelativeFilePathForImage(new FREvent { Image = "aW1hZ2U=" });

            // The expected folder is the images folder, then today's date as day-month-year, then
            // the event type.
            var expectedFolder = Path.Combine("ImagesInBase64StringFormat", DateTime.Today.ToString("dd-MM-yyyy"), "FR");
            Assert.Equal(expectedFolder, Path.GetDirectoryName(relativePath));
            // The file holds the same string that was passed in, not decoded bytes.
            Assert.Equal("aW1hZ2U=", File.ReadAllText(Path.Combine(_storage.GetConfiguredStoragePath(), relativePath)));
        }

        [Fact]
        public void LprVehicleAndPlateImagesGoToTwoFiles()
        {
            var lpr = new LPREvent { VehicleId = 12, VehicleImage = "dmVoaWNsZQ==", LPImage = "cGxhdGU=" };

            // The method sets the event's two path properties, which is why the event is passed by
            // ref.
            _storage.SaveImagesAndGetPath(ref lpr);

            // File names end with the vehicle id followed by 1 for the vehicle image or 2 for the
            // plate image: id 12 gives 121.txt and 122.txt.
            Assert.EndsWith("121.txt", lpr.RelativeVehicleImagePath);
            Assert.EndsWith("122.txt", lpr.RelativeLPImagePath);
            Assert.Equal("dmVoaWNsZQ==", File.ReadAllText(Path.Combine(_root, lpr.RelativeVehicleImagePath)));
            Assert.Equal("cGxhdGU=", File.ReadAllText(Path.Combine(_root, lpr.RelativeLPImagePath)));
        }

        [Fact]
        public void AnEventTypeTheFactoryDoesNotMapIsRefused()
        {
            // The factory has no mapping for BaseEvent, and any exception type passes.
            Assert.ThrowsAny<Exception>(() => _storage.GetRelativeFilePathForImage(new BaseEvent { Image = "eA==" }));
        }
    }
}
