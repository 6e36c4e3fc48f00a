/*
 * Code-behind for a control that, on load, looks up the matching microphone and line-in capture
 * endpoints and disposes them on unload. The microphone button only closes the main window. The
 * line-in button first sets the jack numbered by the application's JackId to the line-in function
 * through AudioDeviceManagerCOM.
 */
using System.Windows;
using System.Windows.Controls;
using AudioDeviceManagerLib;
using Common;
using NAudio.CoreAudioApi;

namespace RaltaRix
{
    /// <summary>
    /// Interaction logic for CaptureDeviceSelector.xaml
    /// </summary>
    public partial class CaptureDeviceSelector : UserControl
    {
        private AudioDevice _micDevice;
        private AudioDevice _lineinDevice;

        public CaptureDeviceSelector()
        {
            InitializeComponent();
        }

        private void Microphone_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }

        private void LineIn_Click(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current;
            
           AudioDeviceManagerCOM audioDevices = new AudioDeviceManagerCOM();
           // Jack info is initialised with the same argument RenderDeviceSelector uses, before the
           // jack function is set.
           audioDevices.InitializeRtJackInfo("10ec");
           audioDevices.SetRtJackFunction(app.JackId, ((uint)ENhAcousticJack.CODEC_JACK_LINE_IN));

           Application.Current.MainWindow.Close();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DaltazoDeviceFilter filter = new DaltazoDeviceFilter();
            _micDevice = filter.GetDaltazoDevice(DataFlow.Capture, EAudioDeviceType.Microphone);
            _lineinDevice = filter.GetDaltazoDevice(DataFlow.Capture, EAudioDeviceType.LineLevel);                       
        }

        /// <summary>
        /// The wrappers found on load are this control's to dispose.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Either field is null when no endpoint matched.
            _micDevice?.Dispose();
            _lineinDevice?.Dispose();
        }
    }
}
