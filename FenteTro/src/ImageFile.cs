using System.ComponentModel;

namespace FenteTro
{
    /// <summary>
    /// One image of a view. Path shows the thumb manager's placeholder until the thumb threads set
    /// it to the thumb, or to the original; that happens on a worker thread.
    /// </summary>
    public class ImageFile : ICanSetPathProperty, INotifyPropertyChanged
    {
        private string _sourcePath;
        private string _path;

        public event PropertyChangedEventHandler PropertyChanged;

        public ImageFile(string sourcePath, string tempImagePath)
        {
            _sourcePath = sourcePath;
            _path = tempImagePath;
        }

        public string SourcePath
        {
            get { return _sourcePath; }
        }
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Path"));
            }
        }
    }
}
