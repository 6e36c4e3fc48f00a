/*
 * Wraps one Core Audio endpoint (an NAudio MMDevice) as a bindable object. Init reads the
 * endpoint's ID, default status, name, description, state, data flow and filter name once. It then
 * derives Type from the endpoint form factor and NahimicType from the per-device override held by
 * the shared _nsControl. When the ID is readable, the instance registers itself for endpoint
 * notifications and, through the application dispatcher, updates IsDefault, State and NahimicType
 * as changes are reported, raising PropertyChanged for each. Dispose, or the finalizer,
 * unregisters that callback, and equality and hashing go by the endpoint ID alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;

using AudioDeviceManagerLib;
using NahimicSettingsControlLib;

using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace Common
{
    using Guid = System.Guid;

    public class AudioDevice : IMMNotificationClient, INotifyPropertyChanged, IDisposable
    {
        private bool _isDisposed;
        private bool _isDefault;
        private bool _isDisabled;
        /// <summary>
        /// True only between a successful RegisterEndpointNotificationCallback in Init and the
        /// unregister in Dispose, so Dispose never unregisters an instance that never registered,
        /// such as one whose ID could not be read.
        /// </summary>
        private bool _bRegistered;

        private string _name;
        private string _description;
        private string _filterName;
        private string _id;

        private DataFlow _dataFlow;

        private DeviceState _state;

        private EAudioDeviceType _type;
        private EAudioDeviceType _nahimicType;

        private MMDeviceEnumerator _mmEnumerator;
        private MMDevice _mmDevice;

        /// <summary>
        /// One NSControl instance, created with the type, is shared by every AudioDevice for
        /// reading and writing form-factor overrides keyed by endpoint ID.
        /// </summary>
        private static NSControl _nsControl = new NSControlClass();

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // PropertyChanged is null while nothing has subscribed, so the raise is skipped then.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Builds a new single-item list around the endpoint's meter on each read; it is null when
        /// no endpoint was found, as after a failed default lookup in the DataFlow constructor.
        /// </summary>
        public List<AudioMeterInformation> VuMeterInfo
        {
            get
            {
                if (_mmDevice == null)
                    return null;

                List<AudioMeterInformation> lst = new List<AudioMeterInformation>();
                lst.Add(_mmDevice.AudioMeterInformation);

                return lst;
            }
        }
        
        public MMDevice GetMMDevice()
        {
            return _mmDevice;
        }
        
        public bool IsDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                // Raises IsDefault on every set, even when the value is unchanged.
                _isDefault = value;
                NotifyPropertyChanged("IsDefault");
            }
        }
        
        /// <summary>
        /// The getter is derived from _state, not _isDisabled, so the value only changes through
        /// State; this setter stores the flag and raises the IsDisabled notification that State's
        /// setter relies on.
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                return _state == DeviceState.Disabled;
            }
            set
            {
                _isDisabled = value;
                NotifyPropertyChanged("IsDisabled");
            }
        }
        
        public string Name
            { get { return _name; } }
        
        public string Description
            { get { return _description; } }
        
        public string ID
        {
            get
            {
                try
                {
                    return _id;
                }
                catch
                {}
                
                return null;
            }
        }
        
        public DeviceState State
        { 
            get 
            { 
                return _state; 
            } 

            set
            {
                _state = value;
                NotifyPropertyChanged("State");
                // Runs after _state already holds the new value, so handlers of the IsDisabled
                // notification read the updated result.
                IsDisabled = _state == DeviceState.Disabled;
            }
        }

        public DataFlow DataFlow
        { 
            get 
            { 
                return _dataFlow; 
            } 
        }
        
        public EAudioDeviceType Type
            { get { return _type; } }

        public string FilterName
           {get {return _filterName; }}
        
        public EAudioDeviceType NahimicType
        {
            get
            {
                return _nahimicType;
            }

            set
            {
                _nahimicType = value;
                NotifyPropertyChanged("NahimicType");
            }

        }
        
        /// <summary>
        /// Writes the override for this endpoint's ID; any type outside the five listed cases, such
        /// as SPDIF or LineLevel, is written as the unknown form factor.
        /// </summary>
        private void SetNahimicType(EAudioDeviceType value)
        {
            switch (value)
            {
                case EAudioDeviceType.Speakers:
                    _nsControl.SetNahimicFormFactorOverride(_id, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_SPEAKERS);
                    break;
        
                case EAudioDeviceType.Headphones:
                    _nsControl.SetNahimicFormFactorOverride(_id, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_HEADPHONES);
                    break;

                case EAudioDeviceType.InternalSpeakers:
                    _nsControl.SetNahimicFormFactorOverride(_id, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_INTERNAL_SPEAKERS);
                    break;

                case EAudioDeviceType.InternalMicrophone:
                    _nsControl.SetNahimicFormFactorOverride(_id, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_INTERNAL_MICROPHONE);
                    break;

                case EAudioDeviceType.Microphone:
                    _nsControl.SetNahimicFormFactorOverride(_id, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_MIC);
                    break;
                    
                default:
                    _nsControl.SetNahimicFormFactorOverride(_id, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_UNKNOWN);
                    break;
            }
        }
        
        /// <summary>
        /// Returns the stored override when it is one of the five recognised form factors; any
        /// other value, including the unknown one, falls through to GetAudioType, so without an
        /// override the result matches Type. With no ID it gives UnknownFormFactor without asking
        /// _nsControl.
        /// </summary>
        private EAudioDeviceType GetNahimicType()
        {
            if (_id == null)
                return EAudioDeviceType.UnknownFormFactor;

            ENahimicFormFactorOverride value = new ENahimicFormFactorOverride();
            _nsControl.GetNahimicFormFactorOverride(_id, ref value);

            switch (value)
            {
                case ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_HEADPHONES:
                    return EAudioDeviceType.Headphones; 
                    
                case ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_SPEAKERS:
                    return EAudioDeviceType.Speakers;

                case ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_INTERNAL_SPEAKERS:
                    return EAudioDeviceType.InternalSpeakers;

                case ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_MIC:
                    return EAudioDeviceType.Microphone;

                case ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_INTERNAL_MICROPHONE:
                    return EAudioDeviceType.InternalMicrophone;
            }

            return GetAudioType();
        }

        
        /// <summary>
        /// A filter name containing "_outfront_wave" means Headphones whatever the form factor;
        /// otherwise the endpoint form-factor property is cast straight to EAudioDeviceType, so the
        /// enum's numbers must line up with the form-factor numbers. A null filter name, a missing
        /// property or any exception gives UnknownFormFactor.
        /// </summary>
        private EAudioDeviceType GetAudioType()
        {
            if (FilterName == null)
                return EAudioDeviceType.UnknownFormFactor;

            try
            {
                if (FilterName.Contains("_outfront_wave"))
                    return EAudioDeviceType.Headphones; 

                PropertyStoreProperty formFactor = _mmDevice.Properties[PropertyKeys.PKEY_AudioEndpoint_FormFactor];
                if (formFactor != null)
                {
                    // The boxed value is unboxed as uint before the enum cast; a value stored as
                    // another type throws here and is caught below.
                    uint deviceType = (uint)formFactor.Value;
                    return (EAudioDeviceType)deviceType;
                }

                return EAudioDeviceType.UnknownFormFactor;
            }
            catch
            {
            }

            return EAudioDeviceType.UnknownFormFactor;
        }

        /// <summary>
        /// Reads the engine format as raw bytes, preferring PKEY_DeviceFormatForUI; if reading or
        /// casting that fails, it reads PKEY_AudioEngine_DeviceFormat instead, and a failure there
        /// is not caught and reaches the caller. A null byte array yields 2 channels, 16 bits and
        /// 48000 Hz, with the remaining fields left at zero.
        /// </summary>
        public WAVEFORMATEXTENSIBLE MixerFormat
        {
            get
            {
                PropertyStoreProperty property = null;
                WAVEFORMATEXTENSIBLE wf = new WAVEFORMATEXTENSIBLE();
                byte[] b = null;

                try
                {
                    property = _mmDevice.Properties[CustomPropertyKeys.PKEY_DeviceFormatForUI];
                    b = (byte[])property.Value;
                }
                catch
                {
                    property = _mmDevice.Properties[PropertyKeys.PKEY_AudioEngine_DeviceFormat];
                    b = (byte[])property.Value;
                }

                if (b != null)
                {
                    // Marshal the data into our own structure.
                    GCHandle handle = GCHandle.Alloc(b, GCHandleType.Pinned);
                    // Pinning keeps the array from moving while PtrToStructure copies from its
                    // address; the handle is freed right after the copy.
                    wf = (WAVEFORMATEXTENSIBLE)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(WAVEFORMATEXTENSIBLE));
                    handle.Free();

                    return wf;
                }

                wf.nChannels = 2;
                wf.wBitsPerSample = 16;
                wf.nSamplesPerSec = 48000;

                return wf;
            }
        }

        /// <summary>
        /// Wraps the default multimedia endpoint for dataFlow. If there is none or Init throws,
        /// _mmDevice becomes null and the other fields keep whatever Init had set; if Init had
        /// already registered, Dispose still unregisters.
        /// </summary>
        public AudioDevice(DataFlow dataFlow)
        {
            _mmEnumerator = new MMDeviceEnumerator();
            try
            {
                _mmDevice = _mmEnumerator.GetDefaultAudioEndpoint(dataFlow, Role.Multimedia);
                Init();
            }
            catch
            {
                _mmDevice = null;
            }
        }

        /// <summary>
        /// Wraps an endpoint supplied by the caller; unlike the DataFlow constructor, an exception
        /// from Init reaches the caller.
        /// </summary>
        public AudioDevice(MMDevice mmDevice)
        {
            _mmEnumerator = new MMDeviceEnumerator();
            _mmDevice = mmDevice;

            Init();
        }
        
        /// <summary>
        /// Each property is read in its own try, so one failing read only leaves that field at its
        /// fallback. When the ID cannot be read, it returns before registering, leaving every other
        /// field at its default value.
        /// </summary>
        private void Init()
        {
            try
            {
                _id = _mmDevice.ID;
            }
            catch
            {
                _id = null;
            }

            if (_id == null)
                return;

            // From here on the instance receives notifications for all endpoints, which the
            // handlers below filter, and Dispose must later undo this.
            _mmEnumerator.RegisterEndpointNotificationCallback(this);
            _bRegistered = true;

            _isDefault = false;
            try
            {
                // The endpoint counts as default when its ID equals the current default multimedia
                // endpoint for its own flow; any failure leaves it non-default.
                MMDevice defMMdev = _mmEnumerator.GetDefaultAudioEndpoint(_mmDevice.DataFlow, Role.Multimedia);
                if (defMMdev != null && _mmDevice != null)
                {
                    try
                    {
                        _isDefault = (_mmDevice.ID == defMMdev.ID);
                    }
                    catch
                    {
                        _isDefault = false;
                    }
                }
            }
            catch
            {
                _isDefault = false;
            }

            try
            {
                _name = _mmDevice.FriendlyName;
            }
            catch
            {
                _name = "unknown";
            }

            try
            {
                // When the property is absent, _description stays null; only a failed read gives
                // "unknown".
                PropertyStoreProperty property = _mmDevice.Properties[CustomPropertyKeys.PKEY_DeviceDescription];
                if (property != null)
                {
                    _description = (string)property.Value;
                }
            }
            catch
            {
                _description = "unknown";
            }

            try
            {
                _state = _mmDevice.State;
            }
            catch
            {
                _state = DeviceState.NotPresent;
            }

            try
            {
                _dataFlow = _mmDevice.DataFlow;
            }
            catch
            {
                _dataFlow = DataFlow.All;
            }

            try
            {
                // The filter name must be read before the two derivations below, since
                // GetAudioType returns UnknownFormFactor while FilterName is null.
                PropertyStoreProperty property = _mmDevice.Properties[CustomPropertyKeys.PKEY_AudioEngine_FilterName];
                if (property != null)
                {
                    _filterName = (string)property.Value;
                }
            }
            catch
            {
                _filterName = null;
            }

            this._type = GetAudioType();
            // GetNahimicType asks _nsControl and falls back to its own GetAudioType call rather
            // than reusing _type.
            this._nahimicType = GetNahimicType();
           
        }

        public void Dispose()
        { 
           Dispose(true);
           GC.SuppressFinalize(this);          
        }

        /// <summary>
        /// Unregisters at most once, guarded by _isDisposed and _bRegistered; the enumerator and
        /// endpoint objects are not released here. The finalizer takes the same path with disposing
        /// false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
           if (!this._isDisposed)
           {
              if (_bRegistered)
              {
                  _mmEnumerator.UnregisterEndpointNotificationCallback(this);
                  _bRegistered = false;
              }
              // Note disposing has been done.
              _isDisposed = true;
           }
        }
        
        ~AudioDevice()
        {
           Dispose(false);
        }
                
        public override string ToString()
        {
            return Name;
        }
        
        public override bool Equals(object obj)
        {
            // Requires the exact AudioDevice type, so an instance of a derived class is never
            // equal; two devices whose IDs are both null compare equal.
            if (obj == null || obj.GetType() != typeof(AudioDevice))
            {
                return false;
            }
            else
            {
                try
                {
                    return this.ID == (obj as AudioDevice).ID;
                }
                catch
                {
                }

                return false;
            }
        }
        
        /// <summary>
        /// Hashes the ID to stay consistent with Equals; a null _id throws inside the try and gives
        /// -1, the same value for every such device.
        /// </summary>
        public override int GetHashCode()
        {
            try
            {
                return _id.GetHashCode();
            }
            catch {}
            
            return -1;
        }


        // IMMNotificationClient
        public void OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
        {
            // The update is queued on Application.Current's dispatcher at DataBind priority, so
            // IsDefault changes there. Every registered instance sees each change: for the
            // multimedia role on its own flow, the instance whose ID matches becomes default and
            // all others become non-default.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, (Action)(() =>
            {
                if (role == Role.Multimedia && flow == _dataFlow)
                    IsDefault = (defaultDeviceId == _id);
            }));
        }
 
        public void OnDeviceAdded(string pwstrDeviceId)
        {
        }
        
        public void OnDeviceRemoved(string deviceId)
        {
        }
        
        public void OnDeviceStateChanged(string deviceId, DeviceState newState)
        {
            // Only this endpoint's changes pass, checked before dispatching; the State setter then
            // also raises IsDisabled.
            if (deviceId != _id)
                return;

            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, (Action)(() =>
           {
                State = newState;
           }));
        }

        public void OnPropertyValueChanged(string pwstrDeviceId, PropertyKey key)
        {
            // Only the form-factor key is handled, and the device ID is not checked, so each
            // registered instance re-reads its own override whenever that key changes on any
            // endpoint.
            if (!key.Equals(CustomPropertyKeys.PKEY_NahimicFormFactor))
                return;

            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, (Action)(() =>
            {
                NahimicType = GetNahimicType();
            }));
        }
    }
}
