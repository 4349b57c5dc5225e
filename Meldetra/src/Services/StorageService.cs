/*
 * Writes event images, held as base64 text, to .txt files under the configured path in
 * ImagesInBase64StringFormat, then a date folder, then an analytics type folder. Each write
 * returns or stores the file's path relative to the configured path, built from DirectoryName
 * rather than the full storage directory. Folders for a new day or type are made on demand.
 */
using Meldetra.Factory;
using Meldetra.Models.Events;
using System;
using System.IO;

namespace Meldetra.Services
{
    public class StorageService
    {
        /// <summary>
        /// Time to ten-thousandths of a second, e.g. 14_05_09_1234; two images of one type written
        /// in the same ten-thousandth share a name and the later write replaces the earlier.
        /// </summary>
        private const string CurrentTimeFormat = "HH_mm_ss_ffff";
        /// <summary>
        /// Day-first date used as the per-day folder name.
        /// </summary>
        private const string CurrentDateFormat = "dd-MM-yyyy";
        private const string DirectoryName = "ImagesInBase64StringFormat";
        private const string FileExtension = ".txt";

        private readonly AnalyticsEventFactory _analyticsEventFactory;
        private readonly string _configStoragePath;
        private string _storageDirectory;

        public StorageService(AnalyticsEventFactory analyticsEventFactory, string storagPath)
        {
            _configStoragePath = storagPath;
            _analyticsEventFactory = analyticsEventFactory;
            CreateStorageDirectory();
        }

        /// <summary>
        /// Writes baseEvent.Image and returns a path like
        /// ImagesInBase64StringFormat/&lt;date&gt;/LPR/14_05_09_1234.txt. GetAnalyticsType throws
        /// for an event type it does not know before anything is written.
        /// </summary>
        public string GetRelativeFilePathForImage(BaseEvent baseEvent)
        {
            var currentTime = DateTime.Now.ToString(CurrentTimeFormat);
            var eventType = _analyticsEventFactory.GetAnalyticsType(baseEvent);
            var currentDate = DateTime.Today.ToString(CurrentDateFormat);
            var storageDirectoryPath = Path.Combine(_storageDirectory, currentDate, eventType);
            if (!Directory.Exists(storageDirectoryPath))
            {
                Directory.CreateDirectory(storageDirectoryPath);
            }
            var fileName = currentTime + FileExtension;
            File.WriteAllText(Path.Combine(storageDirectoryPath, fileName), baseEvent.Image);
            return Path.Combine(DirectoryName, currentDate, eventType, fileName);
        }

        /// <summary>
        /// Writes the vehicle and plate images of an LPR event and stores their relative paths on
        /// the event. Names are time + VehicleId + 1 or 2: with time 10_00_00_0001 and VehicleId 7
        /// the files are 10_00_00_000171.txt and 10_00_00_000172.txt.
        /// </summary>
        public void SaveImagesAndGetPath(ref LPREvent lprEvent)
        {
            var currentTime = DateTime.Now.ToString(CurrentTimeFormat);
            var eventType = "LPR";
            var currentDate = DateTime.Today.ToString(CurrentDateFormat);
            var storageDirectoryPath = Path.Combine(_storageDirectory, currentDate, eventType);
            if (!Directory.Exists(storageDirectoryPath))
            {
                Directory.CreateDirectory(storageDirectoryPath);
            }

            //Vehicle Image
            var fileName = currentTime + lprEvent.VehicleId + "1" + FileExtension; //1 is for VehicleImage
            // A VehicleId holding a character invalid in file names, such as a path separator,
            // throws ArgumentException here before any image is written.
            EnsureValidFileName(fileName);
            File.WriteAllText(Path.Combine(storageDirectoryPath, fileName), lprEvent.VehicleImage);
            lprEvent.RelativeVehicleImagePath = Path.Combine(DirectoryName, currentDate, eventType, fileName);

            //License Plate Image
            fileName = currentTime + lprEvent.VehicleId + "2" + FileExtension; //2 is for License Plate
            EnsureValidFileName(fileName);
            File.WriteAllText(Path.Combine(storageDirectoryPath, fileName), lprEvent.LPImage);
            lprEvent.RelativeLPImagePath = Path.Combine(DirectoryName, currentDate, eventType, fileName);
        }

        private static void EnsureValidFileName(string fileName)
        {
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException($"'{fileName}' is not a valid file name.");
            }
        }

        public string GetConfiguredStoragePath()
        {
            return _configStoragePath;
        }

        private void CreateStorageDirectory()
        {
            // Runs once from the constructor; the date and type folders below it are made on each
            // write.
            _storageDirectory = Path.Combine(_configStoragePath, DirectoryName);
            if (!Directory.Exists(_storageDirectory))
            {
                Directory.CreateDirectory(_storageDirectory);
            }
        }
    }
}
