// Stand-in for the vendor's AudioDeviceManagerLib COM type library (the codec's jack control),
// which can't be had here. It does not reach a codec: it remembers the vendor it was given and
// the function last set for each jack.
using System.Collections.Generic;

namespace AudioDeviceManagerLib
{
    public enum ENhAcousticJack
    {
        CODEC_JACK_LINE_IN,
        CODEC_JACK_SPDIF
    }

    public class AudioDeviceManagerCOM
    {
        private string _vendorId;
        private Dictionary<uint, uint> _jackFunctions = new Dictionary<uint, uint>();

        public void InitializeRtJackInfo(string vendorId)
        {
            _vendorId = vendorId;
        }

        public void SetRtJackFunction(uint jackId, uint function)
        {
            _jackFunctions[jackId] = function;
        }
    }
}
