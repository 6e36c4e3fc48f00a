// Stand-in for the vendor's NahimicSettingsControlLib COM type library (the sound driver's
// settings service), which can't be had here. It keeps one form-factor override for each
// endpoint id, shared by every instance as the one settings service would.
using System.Collections.Generic;

namespace NahimicSettingsControlLib
{
    public enum ENahimicFormFactorOverride
    {
        NAHIMIC_FORM_FACTOR_UNKNOWN = 0,
        NAHIMIC_FORM_FACTOR_SPEAKERS,
        NAHIMIC_FORM_FACTOR_HEADPHONES,
        NAHIMIC_FORM_FACTOR_INTERNAL_SPEAKERS,
        NAHIMIC_FORM_FACTOR_INTERNAL_MICROPHONE,
        NAHIMIC_FORM_FACTOR_MIC
    }

    public interface NSControl
    {
        void SetNahimicFormFactorOverride(string endpointId, ENahimicFormFactorOverride value);
        void GetNahimicFormFactorOverride(string endpointId, ref ENahimicFormFactorOverride value);
    }

    public class NSControlClass : NSControl
    {
        private static Dictionary<string, ENahimicFormFactorOverride> _overrides = new Dictionary<string, ENahimicFormFactorOverride>();

        public void SetNahimicFormFactorOverride(string endpointId, ENahimicFormFactorOverride value)
        {
            _overrides[endpointId] = value;
        }

        public void GetNahimicFormFactorOverride(string endpointId, ref ENahimicFormFactorOverride value)
        {
            if (!_overrides.TryGetValue(endpointId, out value))
                value = ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_UNKNOWN;
        }
    }
}
