using System.Collections.ObjectModel;

namespace FenteTro
{
    /// <summary>
    /// A view of the gallery. The view holds one child per folder, and each child its images. A
    /// child's Path is the key that navigation nodes hand back to Manager.
    /// </summary>
    public class ImageFolder
    {
        private string _name = "";
        private string _path = "";
        public Collection<ImageFolder> _folders = new Collection<ImageFolder>();
        public Collection<ImageFile> _images = new Collection<ImageFile>();

        public ImageFolder()
        { }
        public ImageFolder(string name, string path)
        {
            _name = name;
            _path = path;
        }

        public string Name
        {
            get { return _name; }
        }
        public string Path
        {
            get { return _path; }
        }
        public Collection<ImageFolder> Folders
        {
            get { return _folders; }
        }
        public Collection<ImageFile> Images
        {
            get { return _images; }
        }
    }
}
