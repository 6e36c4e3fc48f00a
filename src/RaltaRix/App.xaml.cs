using System.Windows;

namespace RaltaRix
{
    /// <summary>
    /// Started as "RaltaRix render jackId" or "RaltaRix capture jackId": keeps the jack id and
    /// shows the matching selector in the main window.
    /// </summary>
    public partial class App : Application
    {
        public uint JackId { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            JackId = uint.Parse(e.Args[1]);
            LanguageManager.Manager.InitializeUILanguage(Resources);

            MainWindow = new Window();
            if (e.Args[0] == "render")
                MainWindow.Content = new RenderDeviceSelector();
            else
                MainWindow.Content = new CaptureDeviceSelector();
            MainWindow.Show();
        }
    }
}
