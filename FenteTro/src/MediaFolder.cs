/*
 * Models one folder on disk as a tree: its image and video file paths, matched by extension
 * against shared semicolon lists, plus a child MediaFolder for each subdirectory. Assigning
 * Directory or Path rescans the disk through Update, while Directory_NoUpdate only records the
 * folder, which Clone and ImportXML rely on to copy or restore a tree without touching its lists.
 * Reconcile later aligns a restored tree's subfolders with the disk. Find walks the tree
 * case-insensitively by full path. ExportXML and ImportXML write and read the same nested element
 * layout.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Security;
using System.Xml;

namespace FenteTro
{
    public class MediaFolder : IXMLExportImport
    {
        public const string _default_imageSupport = ".jpg;.gif";
        public const string _default_videoSupport = ".avi;.wmv";
        /// <summary>
        /// Static, so every MediaFolder matches against the same lists. Entries need a leading dot
        /// and lowercase letters, because only the file's extension is lowercased before comparing.
        /// </summary>
        public static string _imageSupport = _default_imageSupport;
        public static string _videoSupport = _default_videoSupport;

        private Uri _uri;
        private DirectoryInfo _directory;
        private string _name = "";
        private string _path = "";
        /// <summary>
        /// Full file paths found by the last scan or restored by ImportXML.
        /// </summary>
        public Collection<string> _imagePaths = new Collection<string>();
        public Collection<string> _videoPaths = new Collection<string>();
        public Collection<MediaFolder> _subFolders = new Collection<MediaFolder>();

        public MediaFolder()
        { }
        public MediaFolder(string path)
            : this(new DirectoryInfo(path))
        { }
        /// <summary>
        /// Setting Directory triggers Update, so this constructor scans the folder and, through
        /// each child's constructor, its whole subtree.
        /// </summary>
        public MediaFolder(DirectoryInfo dir)
        {
            Directory = dir;
        }

        public MediaFolder Clone()
        {
            MediaFolder c = new MediaFolder();
            // Records the folder without rescanning and shares the same DirectoryInfo object. The
            // lists are copied and the subfolders cloned recursively, so the copy can be reshaped
            // freely.
            c.Directory_NoUpdate = Directory;

            foreach (string p in _imagePaths)
                c._imagePaths.Add(p);
            foreach (string p in _videoPaths)
                c._videoPaths.Add(p);
            foreach (MediaFolder mf in _subFolders)
                c._subFolders.Add(mf.Clone());

            return c;
        }

        /// <summary>
        /// Rebuilds the three lists from disk. They are replaced first, so a folder that no longer
        /// exists ends up with empty lists. For example, ".jpg;.gif" splits into ".jpg" and ".gif",
        /// and "Photo.JPG" lowercases to ".jpg" and is kept.
        /// </summary>
        public void Update()
        {
            char[] _Delimiters = { ';' };
            string[] _imageSupportList = _imageSupport.Split(_Delimiters, StringSplitOptions.RemoveEmptyEntries);
            string[] _videoSupportList = _videoSupport.Split(_Delimiters, StringSplitOptions.RemoveEmptyEntries);

            _imagePaths = new Collection<string>();
            _videoPaths = new Collection<string>();
            _subFolders = new Collection<MediaFolder>();
            if (!(new DirectoryInfo(Path).Exists))
                return;

            // A fresh DirectoryInfo refreshes the cached Exists state, so the Name suffix and the
            // enumeration below reflect the disk now.
            Directory_NoUpdate = new DirectoryInfo(Path);

            foreach (FileInfo f in _directory.GetFiles())
            {
                string ext = f.Extension.ToLower();
                foreach (string str in _imageSupportList)
                    if (ext == str)
                        _imagePaths.Add(f.FullName);
                foreach (string str in _videoSupportList)
                    if (ext == str)
                        _videoPaths.Add(f.FullName);
            }

            // Each child is built through the scanning constructor, which recurses into the whole
            // subtree.
            foreach (DirectoryInfo d in _directory.GetDirectories())
                _subFolders.Add(new MediaFolder(d));
        }

        /// <summary>
        /// Only subfolders are reconciled; the image and video lists of folders already present are
        /// left as they are. Children whose directory has vanished are dropped, and directories not
        /// yet in the tree are added. The pass then recurses, including into the newly added and
        /// already scanned children.
        /// </summary>
        public void Reconcile()
        {
            Collection<MediaFolder> legalMF = new Collection<MediaFolder>();

            foreach (MediaFolder mf in _subFolders)
                if ((new DirectoryInfo(mf.Path)).Exists)
                    legalMF.Add(mf);
            _subFolders = legalMF;

            if (!(new DirectoryInfo(Path)).Exists)
                return;

            Directory_NoUpdate = new DirectoryInfo(Path);

            foreach (DirectoryInfo d in _directory.GetDirectories())
            {
                // Compared in uppercase, so a directory that differs from a stored path only in
                // case counts as present.
                string testName = d.FullName.ToUpper();
                bool missing = true;
                foreach (MediaFolder mf in _subFolders)
                    if (mf.Path.ToUpper() == testName)
                        missing = false;

                if (missing)
                    _subFolders.Add(new MediaFolder(d));
            }

            foreach (MediaFolder mf in _subFolders)
                mf.Reconcile();
        }

        /// <summary>
        /// Returns the folder whose full path equals folderPath, ignoring case, or null.
        /// </summary>
        public MediaFolder Find(string folderPath)
        {
            if (folderPath == null || folderPath == "")
                return null;

            // Prunes the search: if the target's full path does not contain this folder's path, no
            // descendant can match. Searching "C:\Pics\Trips\Beach" from "C:\Pics" passes this
            // check, is not equal, and descends into "C:\Pics\Trips".
            if (!((new FileInfo(folderPath).FullName).ToUpper()).Contains(Path.ToUpper()))
                return null;

            // FileInfo.FullName resolves a relative folderPath against the current directory
            // before comparing.
            if ((new FileInfo(folderPath).FullName).ToUpper() == _path.ToUpper())
                return this;

            foreach (MediaFolder mf in _subFolders)
            {
                MediaFolder ret = mf.Find(folderPath);
                if (ret != null)
                    return ret;
            }

            return null;
        }

        public override string ToString()
        {
            return ExportXML();
        }

        /// <summary>
        /// Writes the subtree depth-first; SecurityElement.Escape keeps characters such as &amp;
        /// and &lt; in paths from breaking the XML.
        /// </summary>
        public string ExportXML()
        {
            string ret = "<MediaFolder>\r\n";
            ret += "<_path>" + SecurityElement.Escape(_path) + "</_path>\r\n";
            ret += "<_imagePaths>\r\n";
            foreach (string p in _imagePaths)
                ret += "<_path>" + SecurityElement.Escape(p) + "</_path>\r\n";
            ret += "</_imagePaths>\r\n";
            ret += "<_videoPaths>\r\n";
            foreach (string p in _videoPaths)
                ret += "<_path>" + SecurityElement.Escape(p) + "</_path>\r\n";
            ret += "</_videoPaths>\r\n";
            ret += "<_subFolders>\r\n";
            foreach (MediaFolder mf in _subFolders)
                ret += mf.ExportXML();
            ret += "</_subFolders>\r\n";
            ret += "</MediaFolder>\r\n";
            return ret;
        }

        /// <summary>
        /// Reads exactly the layout ExportXML writes and appends to the existing lists. Each nested
        /// MediaFolder consumes its own start and end tags by recursion.
        /// </summary>
        public void ImportXML(XmlTextReader reader)
        {
            reader.ReadStartElement("MediaFolder");

            reader.ReadStartElement("_path");
            // Records the path without scanning, so the saved file lists survive the import.
            Directory_NoUpdate = new DirectoryInfo(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement("_imagePaths");
            // Steps past any self-closing element so that IsStartElement lands on the next entry
            // or the closing tag.
            while (reader.IsEmptyElement)
                reader.Read();
            while (reader.IsStartElement("_path"))
            {
                reader.ReadStartElement("_path");
                _imagePaths.Add(reader.ReadString());
                reader.ReadEndElement();
                while (reader.IsEmptyElement)
                    reader.Read();
            }
            reader.ReadEndElement();

            reader.ReadStartElement("_videoPaths");
            while (reader.IsEmptyElement)
                reader.Read();
            while (reader.IsStartElement("_path"))
            {
                reader.ReadStartElement("_path");
                _videoPaths.Add(reader.ReadString());
                reader.ReadEndElement();
                while (reader.IsEmptyElement)
                    reader.Read();
            }
            reader.ReadEndElement();

            reader.ReadStartElement("_subFolders");
            while (reader.IsEmptyElement)
                reader.Read();
            while (reader.IsStartElement("MediaFolder"))
            {
                MediaFolder mf = new MediaFolder();
                mf.ImportXML(reader);
                _subFolders.Add(mf);
                while (reader.IsEmptyElement)
                    reader.Read();
            }
            reader.ReadEndElement();

            // Closes this MediaFolder element, leaving the reader at the parent's next sibling.
            reader.ReadEndElement();
        }

        public string Name
        {
            get { return _name; }
        }
        public string Path //The fullname
        {
            get { return _path; }
            // Setting Path rescans the disk, unlike Directory_NoUpdate.
            set { Directory = new DirectoryInfo(value); }
        }
        public Uri Uri
        {
            get { return _uri; }
        }
        public DirectoryInfo Directory
        {
            get { return _directory; }
            set
            {
                Directory_NoUpdate = value;
                Update();
            }
        }
        /// <summary>
        /// Sets name, path and Uri from the DirectoryInfo without touching the lists.
        /// </summary>
        public DirectoryInfo Directory_NoUpdate
        {
            get { return _directory; }
            set
            {
                _directory = value;
                _name = _directory.Name;
                _path = _directory.FullName;
                _uri = new Uri(_path);
                // A folder absent on disk keeps its path, but its display name gains the " IS
                // MISSING" suffix.
                if (!_directory.Exists)
                    _name += " IS MISSING";            
            }
        }

        /// <summary>
        /// Restores both shared extension lists for every instance. Existing lists stay unchanged
        /// until the next Update.
        /// </summary>
        public static void ResetToDefault()
        {
            _imageSupport = _default_imageSupport;
            _videoSupport = _default_videoSupport;
        }
        /// <summary>
        /// Checks only the in-memory lists, not the disk.
        /// </summary>
        public bool IsEmpty
        {
            get { return _imagePaths.Count == 0 && _videoPaths.Count == 0 && _subFolders.Count == 0; }
        }
    }  //End Class
}
