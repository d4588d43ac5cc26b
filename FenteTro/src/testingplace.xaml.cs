/*
 * Declares a WPF window whose constructor only loads its XAML-defined content.
 */
using System.Windows;

namespace FenteTro
{
    public partial class testingplace : Window
    {
        public testingplace()
        {
            // Builds the controls declared in the matching XAML markup.
            InitializeComponent();
        }
    }
}
