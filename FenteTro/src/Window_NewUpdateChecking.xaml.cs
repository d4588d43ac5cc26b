/*
 * Code-behind for a window that the user can drag by pressing the left mouse button anywhere on
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenteTro
{
    /// <summary>
    /// Interaction logic for Window_NewUpdateChecking.xaml
    /// </summary>
    public partial class Window_NewUpdateChecking : Window
    {
        public Window_NewUpdateChecking()
        {
            InitializeComponent();            
        }
        /// <summary>
        /// DragMove needs the left button held down, which this event ensures.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e){DragMove();}
    }
}
