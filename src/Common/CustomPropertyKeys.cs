/*
 * Holds property keys, read from endpoint property stores, that NAudio's PropertyKeys does not
 * provide. AudioDevice reads the filter name, description and display format through them and
 * watches the form-factor key in OnPropertyValueChanged.
 */
using System;
using System.Runtime.InteropServices;

using NAudio.CoreAudioApi;

namespace Common
{
    public static class CustomPropertyKeys
    {
        public readonly static PropertyKey PKEY_AudioEngine_FilterName = new PropertyKey(new Guid(0x231964c8, 0x1b2c, 0x4c7d, 0xbc, 0x68, 0xb6, 0x71, 0x68, 0x7a, 0x25, 0x67), 1);
        public readonly static PropertyKey PKEY_NahimicFormFactor = new PropertyKey(new Guid("BE8DB2AA-0E62-4E79-8279-992034e0308b"), 0);

        public readonly static PropertyKey PKEY_DeviceDescription = new PropertyKey(new Guid("b3f8fa53-0004-438e-9003-51a46e139bfc"), 6);

        /// <summary>
        /// Read in MixerFormat as the format the endpoint shows in its settings.
        /// </summary>
        public readonly static PropertyKey PKEY_DeviceFormatForUI = new PropertyKey(new Guid("e4870e26-3cc5-4cd2-ba46-ca0a9a70ed04"), 0);

    }
}
