/*
 * Returns the first endpoint of a flow, in active, disabled or unplugged state, whose filter name
 * contains a fixed hardware ID string, compared case-insensitively, and whose Type matches. The
 * caller owns the returned wrapper and must dispose it; each rejected wrapper is disposed here to
 * drop its notification registration, and null means none matched.
 */
using System;
using System.Linq;
using Common;
using NAudio.CoreAudioApi;


namespace RaltaRix
{
    class DaltazoDeviceFilter
    {
        public AudioDevice GetDaltazoDevice(DataFlow dataflow, EAudioDeviceType deviceType)
        {
            MMDeviceEnumerator enumerator = new MMDeviceEnumerator();
            MMDeviceCollection mmdevices = enumerator.EnumerateAudioEndPoints(dataflow, DeviceState.Active | DeviceState.Disabled | DeviceState.Unplugged);

            foreach (MMDevice mmDevice in mmdevices)
            {
                AudioDevice audioDevice = new AudioDevice(mmDevice);

                if (audioDevice.FilterName != null &&
                    audioDevice.FilterName.ToUpper().Contains("ven_10ec&dev_0892&subsys_1462".ToUpper()) &&
                    audioDevice.Type == deviceType)
                    return audioDevice;

                audioDevice.Dispose();
            }

            return null;
        }
    }
}
