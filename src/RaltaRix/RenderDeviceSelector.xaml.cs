/*
 * Code-behind for a control that, on load, finds the speaker-type endpoint and sets its
 * form-factor override to headphones, and hides the SPDIF button when no SPDIF endpoint exists.
 * The headphones and speakers buttons write the matching override for that endpoint, and the SPDIF
 * button switches the jack numbered by JackId to the SPDIF function. Each button then closes the
 * main window.
 */
using System.Windows;
using System.Windows.Controls;

using AudioDeviceManagerLib;
using Common;
using NahimicSettingsControlLib;
using NAudio.CoreAudioApi;

 
namespace RaltaRix
{
    /// <summary>
    /// Interaction logic for RenderDeviceSelector.xaml
    /// </summary>
    public partial class RenderDeviceSelector : UserControl
    {
        private AudioDevice _SpkDevice;
        private AudioDevice _SPDIFDevice;
        /// <summary>
        /// Created in Loaded, so it is set whenever _SpkDevice is non-null in the click handlers.
        /// </summary>
        private NSControl _NSControl;
        

        public RenderDeviceSelector()
        {
            InitializeComponent();
        }

        private void Headphones_Click(object sender, RoutedEventArgs e)
        {
            if (_SpkDevice != null)
            {
                _NSControl.SetNahimicFormFactorOverride(_SpkDevice.ID, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_HEADPHONES);
            }
            Application.Current.MainWindow.Close();
        }

        private void Speakers_Click(object sender, RoutedEventArgs e)
        {
            if (_SpkDevice != null)
            {
                _NSControl.SetNahimicFormFactorOverride(_SpkDevice.ID, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_SPEAKERS);
            }
            Application.Current.MainWindow.Close();
        }

        private void SPDIFOut_Click(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current;

            AudioDeviceManagerCOM audioDevices = new AudioDeviceManagerCOM();
            audioDevices.InitializeRtJackInfo("10ec");
            audioDevices.SetRtJackFunction(app.JackId, ((uint)ENhAcousticJack.CODEC_JACK_SPDIF));
            
            Application.Current.MainWindow.Close();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DaltazoDeviceFilter filter = new DaltazoDeviceFilter();
            // Matching uses Type, derived from the endpoint form factor rather than the override,
            // so the headphones override written below does not stop this lookup from finding the
            // same endpoint next time. A matched device always has an ID, since Init reads the
            // filter name only after the ID.
            _SpkDevice = filter.GetDaltazoDevice(DataFlow.Render, EAudioDeviceType.Speakers);
            
            _NSControl = new NSControlClass();
            if (_SpkDevice != null)
            {
                _NSControl.SetNahimicFormFactorOverride(_SpkDevice.ID, ENahimicFormFactorOverride.NAHIMIC_FORM_FACTOR_HEADPHONES);
            }
            
            _SPDIFDevice = filter.GetDaltazoDevice(DataFlow.Render, EAudioDeviceType.SPDIF);
            if (_SPDIFDevice == null)
            {
                SPDIFOut.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The wrappers found on load are this control's to dispose.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _SpkDevice?.Dispose();
            _SPDIFDevice?.Dispose();
        }

        

    }
}
