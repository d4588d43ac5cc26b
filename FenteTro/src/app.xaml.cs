/*
 * Shows a startup screen while the main window is being created, then closes the startup screen.
 */
using System.Windows;

namespace FenteTro
{
    /// <summary>
    /// Interaction logic for app.xaml
    /// </summary>
    public partial class app : Application
    {
        void AppStartup(object sender, StartupEventArgs args)
        { 
            Window_StartupScreen startupScreen = new Window_StartupScreen();          
            startupScreen.Show();

            // Window1's constructor runs while the startup screen is visible.
            new Window1().Show();

            startupScreen.Close();
        }
    }
}
