using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace FenteTro
{
    public partial class Window_SlideShow_temp : Window
    {
        private ImageFolder_SlideShow _folder = new ImageFolder_SlideShow();
        private DispatcherTimer _timer = new DispatcherTimer();
        private bool _staged;

        public Window_SlideShow_temp()
        {
            // TextBound, ReflectionGrid and other named elements are null before this call.
            InitializeComponent();
        }

        /// <summary>
        /// paths must hold at least one image. Images are sized to this window, so the view size
        /// is set before they are made.
        /// </summary>
        public Window_SlideShow_temp(Collection<string> paths) : this()
        {
            ImageFile_SlideShow.ViewWidth = (int)Width;
            ImageFile_SlideShow.ViewHeight = (int)Height;
            foreach (string path in paths)
            {
                ImageFile_SlideShow image = new ImageFile_SlideShow(path);
                image.RandomProperties();
                _folder._images.Add(image);
            }
            _folder.InitOnScreenImages();
            ReflectionSource.DataContext = _folder;

            _timer.Interval = TimeSpan.FromSeconds(2);
            _timer.Tick += Timer_Tick;
            _timer.Start();
            Closed += delegate { _timer.Stop(); };
        }

        /// <summary>
        /// Ticks alternate: the first stages the incoming and outgoing images, the next moves on.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_staged)
                _folder.Style_1_Step2();
            else
                _folder.Style_1_Step1();
            _staged = !_staged;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left)
                _folder.Previous();
            else if (e.Key == Key.Right)
                _folder.Next();
        }
    }
}
