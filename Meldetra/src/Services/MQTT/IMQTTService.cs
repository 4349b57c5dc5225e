using System;
using System.Collections.Generic;
using System.Windows;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Protocol;
using Newtonsoft.Json;
using Meldetra.Logger;

namespace Meldetra.Services.MQTT
{
    /// <summary>
    /// Interface for MQTT Service.
    /// </summary>
    public interface IMQTTService
    {
        /// <summary>
        /// Represents the action to be performed when an analytics event occurs.
        /// </summary>
        /// <remarks>
        /// This event is triggered when a new analytics event is detected.
        /// It passes the analytics data to the subscribers.
        /// </remarks>
        /// <param name="analyticsData">The analytics data for the event.</param>
        event Action<string,string,string> AnalyticsEventOccurred;

        /// <summary>
        /// Gets the list of Pixcameralist.
        /// </summary>
        /// <value>
        /// The list of Pixcameralist.
        /// </value>
        /// <remarks>
        /// The PixCameraList property provides a list of Pixcameralist. If the list is not initialized, it will be automatically created.
        /// </remarks>      
        List<Cameraconfig> PixCameraListFromEdgeDevices { get; }

        /// <summary>
        /// Gets the list of AnalyticsConfigurationFromMQTT.
        /// </summary>
        /// <value>
        /// The list of EdgeDevices.
        /// </value>
        /// <remarks>
        /// The EdgeDevices property provides a list of EdgeDevices. If the list is not initialized, it will be automatically created.
        /// </remarks>             
        List<AnalyticsConfigurationFromMQTT> EdgeDevicesInfo { get; }

        /// <summary>
        /// Gets a value indicating whether the object is ready for processing.
        /// </summary>
        /// <value>
        /// <c>true</c> if the object is ready for processing; otherwise, <c>false</c>.
        /// </value>
        bool IsReady { get; }
        /// <summary>
        /// Subscribes the MQTTService to a topic based on the specified analytics type.
        /// </summary>
        /// <param name="analyticsType">The type of analytics.</param>
        void SubscribeToTopic(string analyticsType);
        /// <summary>
        /// Unsubscribes from the specified analytics type.
        /// </summary>
        /// <param name="analyticsType">The analytics type to unsubscribe from.</param>
        void UnSubscribeFromTopic(string analyticsType);
        
    }
}
