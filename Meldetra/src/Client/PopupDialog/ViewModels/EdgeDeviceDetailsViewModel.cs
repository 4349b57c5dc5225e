/*
 * Exposes an edge device's connection fields and camera list for binding. Each property reads the
 * wrapped device on access, so a null device fails on first read.
 */
using Meldetra.Models;
using System.Collections.Generic;

namespace Meldetra.Client.PopupDialog.ViewModels
{
    public class EdgeDeviceDetailsViewModel
    {
        private readonly EdgeDevice _edgeDevice;

        public EdgeDeviceDetailsViewModel(EdgeDevice edgeDevice)
        {
            _edgeDevice = edgeDevice;
        }

        public string UserName => _edgeDevice.Username;

        public string IPAddress => _edgeDevice.IPAddress;

        public int Port => _edgeDevice.Port;

        public string Password => _edgeDevice.Password;

        public List<CameraList> Cameras => _edgeDevice.CameraList;
    }
}
