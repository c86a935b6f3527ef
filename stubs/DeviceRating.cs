// Stand-in for the Device Rating plugin (eageramoeba.DeviceRating), which rates the device's power.
// Init answers next frame as the plugin does, by a message to a GameObject: it sends
// DetectQuality(rate) to the GameObject named "QualitySettingManager", with the rate taken from the
// environment variable DEVICE_RATING (a number, default 3).
using System;
using System.Globalization;
using UnityEngine;

namespace eageramoeba.DeviceRating
{
    public class DeviceRating
    {
        const string ReceiverName = "QualitySettingManager";

        public static DeviceRating Instance { get; } = new DeviceRating();

        public void Init()
        {
            float rate = 3f;
            string value = Environment.GetEnvironmentVariable("DEVICE_RATING");
            if (!string.IsNullOrEmpty(value))
                rate = float.Parse(value, CultureInfo.InvariantCulture);
            EngineLoop.Post(() =>
            {
                GameObject receiver = GameObject.Find(ReceiverName);
                if (receiver == null)
                    Debug.LogWarning("DeviceRating: no GameObject named " + ReceiverName + " to receive DetectQuality");
                else
                    receiver.SendMessage("DetectQuality", rate);
            });
        }
    }
}
