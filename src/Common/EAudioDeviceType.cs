namespace Common
{
    /// <summary>
    /// Endpoint form factors. The first values carry the Windows endpoint form-factor numbers,
    /// because AudioDevice casts the endpoint's form-factor property straight onto this type.
    /// </summary>
    public enum EAudioDeviceType
    {
        Speakers = 1,
        LineLevel = 2,
        Headphones = 3,
        Microphone = 4,
        SPDIF = 8,
        UnknownFormFactor = 10,
        InternalSpeakers = 11,
        InternalMicrophone = 12
    }
}
