using System.Windows;

namespace FenteTro
{
    public partial class Window_SlideShow_temp : Window
    {
        public Window_SlideShow_temp()
        {
            // TextBound, ReflectionGrid and other named elements are null before this call.
            InitializeComponent();
        }
    }
}
