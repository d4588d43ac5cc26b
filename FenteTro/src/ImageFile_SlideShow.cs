using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;
using System.Xml.Schema;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;

namespace FenteTro
{
    /// <summary>
    /// Providhes information for the Image_SlideShow
    /// </summary>
    public class ImageFile_SlideShow : INotifyPropertyChanged
    {
        /// <summary>
        /// Miniaml Percent the Image can be resized
        /// </summary>
        public static int MinResize = 100;
        /// <summary>
        /// Maximal Percent the Image can be resized
        /// </summary>
        public static int MaxResize = 100;

        /// <summary>
        /// Minimal Angle the Image will be randomly rotated
        /// </summary>
        public static int MinRotation = 0;
        /// <summary>
        /// Maximal Angle the Image will be randomly rotated
        /// </summary>
        public static int MaxRotation = 0;

        /// <summary>
        /// Width of the view area
        /// </summary>
        public static int ViewWidth = 0;
        /// <summary>
        /// Height of the view area
        /// </summary>
        public static int ViewHeight = 0;
        /// <summary>
        /// Distance outerside the view area the Image can be moved
        /// </summary>
        public static int ViewExpandThickness = 0;

        /// <summary>
        /// Create a empty Information class
        /// </summary>
        public ImageFile_SlideShow()
        { }
        /// <summary>
        /// Create a Information class based on a existing image
        /// </summary>
        /// <param name="path">Path of the image</param>
        public ImageFile_SlideShow(string path)
        {
            // The view limits are taken first, so CalculateSize in Path's setter sizes the image
            // to the view.
            _maxWidth = ViewWidth;
            _maxHeight = ViewHeight;

            Path = path;
        }

        private PropertyChangedEventHandler _PropertyChanged;
        /// <summary>
        /// Occurs when the Image is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _PropertyChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _PropertyChanged -= value; }
        }

        private void NotifyPropertyChanged(string info)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Returns a xml string of the Image.
        /// Path, Width, Height, Rotation,Resize, Location if the image
        /// </summary>
        /// <returns>xml string of the Image</returns>
        public override string ToString()
        {
            string xml = "<ImageFile_SlideShow>\r\n";
            xml += "<Path>" + System.Security.SecurityElement.Escape(this.Path) + "</Path>\r\n";
            xml += "<Width>" + this.Width + "</Width>\r\n";
            xml += "<Height>" + this.Height + "</Height>\r\n";
            xml += "<Rotation>" + this.Rotation + "</Rotation>\r\n";
            xml += "<Resize>" + this.Resize + "</Resize>\r\n";
            xml += "<LocationX>" + this.LocationX + "</LocationX>\r\n";
            xml += "<LocationY>" + this.LocationY + "</LocationY>\r\n";
            xml += "</ImageFile_SlideShow>\r\n";
            return xml;
        }

        /// <summary>
        /// Calculates the optimal image size
        /// </summary>
        public void CalculateSize()
        {
            //Set max height / width with resize, leaving the stored limits as they are
            long maxWidth = (MaxWidth > -1) ? (MaxWidth * this.Resize / 100) : MaxWidth;
            long maxHeight = (MaxHeight > -1) ? (MaxHeight * this.Resize / 100) : MaxHeight;

            // A limit of -1 or lower means no limit on this side. A limit of 0 or more caps the
            // pixel size.
            if (maxWidth > -1 && Image.PixelWidth > maxWidth)
            {
                this._width = maxWidth;
            }
            else
            {
                this._width = Image.PixelWidth;
            }

            if (maxHeight > -1 && Image.PixelHeight > maxHeight)
            {
                this._height = maxHeight;
            }
            else
            {
                this._height = Image.PixelHeight;
            }

            if (KeepAspectRatio)
            {
                // Each scale is the fraction of the original size that survived the clamp. The
                // side with the smaller scale is kept, and the other side is shrunk by the same
                // factor. For example, a 2000x1000 image with limits 800x600 clamps to 800x600.
                // That gives xscale 0.4 and yscale 0.6, so the height becomes 1000*0.4 = 400 and
                // the result is 800x400.
                double xscale = (double)this._width / Image.PixelWidth;
                double yscale = (double)this._height / Image.PixelHeight;

                if (yscale < xscale)
                {
                    // The cast to long truncates, so a side can come out one pixel smaller than
                    // the exact ratio.
                    this._width = (long)(Image.PixelWidth * yscale);
                }
                else if (xscale < yscale)
                {
                    this._height = (long)(Image.PixelHeight * xscale);
                }
            }

            // Width and Height have no setters, so this is the only place their change is
            // announced.
            NotifyPropertyChanged("Width");
            NotifyPropertyChanged("Height");
        }

        #region Properties
        private string _path;
        /// <summary>
        /// Path of the image
        /// </summary>
        public string Path
        {
            get { return _path; }
            set
            {
                // Setting the same path again skips the reload and the size calculation.
                if (_path == value) return;

                _path = value;
                // Uri(string) needs an absolute path or URI. A relative path throws
                // UriFormatException, and null throws ArgumentNullException.
                _uri = new Uri(_path);
                // OnLoad decodes the whole image now, so the file is not held open afterwards.
                // IgnoreImageCache makes WPF re-read the file even if the same URI was loaded
                // before.
                _image = BitmapFrame.Create(_uri, BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.OnLoad);
                CalculateSize();
                NotifyPropertyChanged("Image");
            }
        }

        private Uri _uri;
        /// <summary>
        /// Image uri
        /// </summary>
        public Uri Uri
        {
            get { return _uri; }
        }

        private BitmapFrame _image;
        /// <summary>
        /// Image
        /// </summary>
        public BitmapFrame Image
        {
            get { return _image; }
        }

        private long _width;
        /// <summary>
        /// Width of the image
        /// </summary>
        public long Width
        {
            get { return _width; }
        }

        private long _height;
        /// <summary>
        /// Height of the image
        /// </summary>
        public long Height
        {
            get { return _height; }
        }

        private long _maxWidth = -1;
        /// <summary>
        /// Maximal Width of the image
        /// -1 for no Limit
        /// </summary>
        public long MaxWidth
        {
            get { return _maxWidth; }
            set
            {
                _maxWidth = value;
                CalculateSize();
            }
        }

        private long _maxHeight = -1;
        /// <summary>
        /// Maximal Height of the image
        /// -1 for no Limit
        /// </summary>
        public long MaxHeight
        {
            get { return _maxHeight; }
            set
            {
                _maxHeight = value;
                CalculateSize();
            }
        }

        private int _resize = 100;
        /// <summary>
        /// Resize Width and Height in percent
        /// </summary>
        public int Resize
        {
            get { return _resize; }
            set
            {
                _resize = value;
                CalculateSize();
            }
        }

        private bool _keepAspectRatio = true;
        /// <summary>
        /// Keep the Image Aspect Ratio
        /// </summary>
        public bool KeepAspectRatio
        {
            get { return _keepAspectRatio; }
            set
            {
                _keepAspectRatio = value;
                CalculateSize();
            }
        }

        private int _rotation;
        /// <summary>
        /// Image rotation
        /// </summary>
        public int Rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                NotifyPropertyChanged("Rotation");
            }
        }

        private long _locationX;
        /// <summary>
        /// Horizontal Location 
        /// </summary>
        public long LocationX
        {
            get { return _locationX; }
            set
            {
                _locationX = value;
                NotifyPropertyChanged("LocationX");
            }
        }

        private long _locationY;
        /// <summary>
        /// Vertical Location
        /// </summary>
        public long LocationY
        {
            get { return _locationY; }
            set
            {
                _locationY = value;
                NotifyPropertyChanged("LocationY");
            }
        }
        #endregion

        // One generator for every image: generators made close together share a clock seed.
        private static Random _random = new Random();
        /// <summary>
        /// Sets Rotation, Resize, Location with a random number based on MinResize, MaxResize, MinRotation, MaxRotation, ViewWidth, ViewHeight, ViewExpandThickness
        /// </summary>
        public void RandomProperties()
        {
            Thread.Sleep(20);

            // Random.Next excludes the upper bound, so MaxResize itself is never picked. Equal
            // bounds return that value, and Min greater than Max throws
            // ArgumentOutOfRangeException. Setting Resize runs CalculateSize, so _width and
            // _height are current for the placement below.
            Resize = _random.Next(MinResize, MaxResize);
            Rotation = _random.Next(MinRotation, MaxRotation);

            // The image may be placed within ViewExpandThickness beyond each edge. For example, a
            // width of 800 with a thickness of 50 gives 900. A 300 wide image then gets LocationX
            // from -50 up to 549.
            int PossibleWidth = ViewWidth + ViewExpandThickness * 2;
            int PossibleHeight = ViewHeight + ViewExpandThickness * 2;

            LocationX = ViewExpandThickness * -1;
            LocationY = ViewExpandThickness * -1;

            //Only set location if there is room for it
            if (PossibleWidth - (int)_width > 0)
            {
                // The range check avoids a negative argument, which would make Next throw. An
                // image wider than the area stays at -ViewExpandThickness.
                LocationX += _random.Next(PossibleWidth - (int)_width);
            }
            if (PossibleHeight - (int)_height > 0)
            {
                LocationY += _random.Next(PossibleHeight - (int)_height);
            }
        }
    }
}
