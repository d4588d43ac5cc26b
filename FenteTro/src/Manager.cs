/*
 * Wires together the gallery, its settings object, the thumbnail, skin, window and application
 * managers and a navigation history, and stores each of them as an XML file under a data folder
 * inside the user's Personal folder. The constructor builds the parts and fixed file paths.
 * SetupConfig then either takes a first-run path or imports each file through
 * ParseConfigCodeSnippet, and finally WriteAll writes every part back to disk. GetView reads the
 * current navigation node and dispatches to one of the Get methods. Each Get method transforms a
 * clone of the gallery or of one folder subtree and converts it through the DataTransformer, so
 * the stored gallery is never reshaped by a view.
 */
using System;
using System.Windows;
using System.Xml;
using System.IO;
using PhotoDemo;

namespace FenteTro
{
    /// <summary>
    /// Holds the program's parts, reads and writes their settings files under the data folder, and
    /// builds each view from clones of the gallery's folder trees.
    /// </summary>
    public class Manager
    {
        public DataTransformer _DataTransformer;
        public ThumbManagerMultiThreaded _ThumbManager;
        public MediaGallery_Transformable _Gallery;
        public MediaGallery_Config _GalleryConfig;
        public SkinManager _SkinManager;
        public WindowManager _WindowManager;
        public ApplicationManager _ApplicationManager;
        /// <summary>
        /// Navigation history; _currentNavNode is the node GetView renders.
        /// </summary>
        public MyNavigation _navThread;
        public MyNavigationNode _currentNavNode;

        /// <summary>
        /// Root of all stored data; every path below is built from it in the constructor. Its
        /// existence on disk decides in SetupConfig whether this is a first run.
        /// </summary>
        private string _MyGalleryDataPath;
        private string _ErrorConfigFolderPath;
        private string _ThumbManagerConfigPath;
        private string _GalleryConfigPath;
        private string _GalleryDBPath;
        private string _SkinManagerConfigPath;
        private string _WindowManagerConfigPath;
        private string _ApplicationManagerConfigPath;

        public Manager(Window WindowHost)
        {
            _DataTransformer = new DataTransformer();
            // The thumb manager is taken from the transformer rather than created here.
            _ThumbManager = _DataTransformer.thumbManager;

            _Gallery = new MediaGallery_Transformable();
            _GalleryConfig = new MediaGallery_Config(_Gallery);
            _SkinManager = new SkinManager();
            _WindowManager = new WindowManager(WindowHost);
            _ApplicationManager = new ApplicationManager();
            _navThread = new MyNavigation();
            // Seeds navigation with a Home node at an empty path, so there is a current node
            // before the user navigates anywhere.
            _navThread.Add(new MyNavigationNode("", MyNavigationNode.DisplayState.Home));
            _currentNavNode = _navThread.Get();

            _MyGalleryDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Appended with a literal backslash, so the resulting paths are Windows-style.
            _MyGalleryDataPath += "\\ZENRETIX Gallery Data";
            _ErrorConfigFolderPath = _MyGalleryDataPath + "\\Failed Config Files";
            _ThumbManagerConfigPath = _MyGalleryDataPath + "\\Config\\Thumb Manager Config.xml";
            _GalleryConfigPath = _MyGalleryDataPath + "\\Config\\Gallery Config.xml";
            _GalleryDBPath = _MyGalleryDataPath + "\\Config\\Gallery DB.xml";
            _SkinManagerConfigPath = _MyGalleryDataPath + "\\Config\\Skin Manager Config.xml";
            _WindowManagerConfigPath = _MyGalleryDataPath + "\\Config\\Window Manager Config.xml";
            _ApplicationManagerConfigPath = _MyGalleryDataPath + "\\Config\\Application Manager Config.xml";
            // The thumbnail database sits beside the Config folder, not in it, and is assigned
            // before SetupConfig runs.
            _ThumbManager._DBPath = _MyGalleryDataPath + "\\Thumb DB";

            SetupConfig();
        }

        /// <summary>
        /// Loads state in a fixed order: thumb settings, then gallery DB plus reconcile, then
        /// gallery settings, then the empty-gallery check, then skin, window and application
        /// settings. Both branches end by writing every file, so after the first run the data
        /// folder exists and the next start takes the import branch.
        /// </summary>
        private void SetupConfig()
        {
            //If no configs exist, load the welcome screen
            if (!(new DirectoryInfo(_MyGalleryDataPath).Exists))
            {
                // First run: no files are read, so every part keeps its constructor defaults, and
                // the gallery starts with the user's My Pictures folder before the welcome dialog
                // blocks.
                _Gallery.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                Form_Welcome form = new Form_Welcome();
                form.ShowDialog();
            }

            //Config files exist
            else
            {
                ParseConfigCodeSnippet(_ThumbManagerConfigPath, "Thumb Image Configuration", _ThumbManager);

                ParseConfigCodeSnippet(_GalleryDBPath, "Gallery DB", _Gallery);
                // Brings the loaded folder tree in line with the disk. A failure is only reported,
                // and startup continues with the tree as imported.
                try { _Gallery.Reconcile(); }
                catch (Exception e) { MessageBox.Show("Unable to Reconcile Thumb DB. Major Error.\r\nFile: " + _GalleryDBPath + "\r\nError Message:\r\n" + e.ToString(), "Internal Error"); }

                ParseConfigCodeSnippet(_GalleryConfigPath, "Gallery Configuration", _GalleryConfig);
                // Checked after all gallery imports, so a missing, unparsable or empty DB file
                // still leaves the user with a default gallery.
                if (_Gallery._mediaFolders.Count < 1)
                {
                    _Gallery.ResetToDefault();
                    MessageBox.Show("Empty Gallery. Default Applied.", "Warning");
                }

                ParseConfigCodeSnippet(_SkinManagerConfigPath, "Skin Configuration", _SkinManager);
                ParseConfigCodeSnippet(_WindowManagerConfigPath, "Window Configuration", _WindowManager);
                ParseConfigCodeSnippet(_ApplicationManagerConfigPath, "Application Configuration", _ApplicationManager);
            }

            _ThumbManager.CheckEmptyThumb();
            _WindowManager.UpdateWindowProperties();
            // Rewrites all six files, including any whose import failed, so they now hold the
            // exported in-memory state.
            WriteAll();
        }

        /// <summary>
        /// Imports one settings file into obj. A missing file only shows a message and leaves obj
        /// as it was. A parse failure copies the bad file aside, reports it and carries on, so one
        /// broken file never stops startup.
        /// </summary>
        private void ParseConfigCodeSnippet(string path, string purpose, IXMLExportImport obj)
        {
            XmlTextReader file = null;

            //file exists
            if (new FileInfo(path).Exists)
            {
                try
                {
                    file = new XmlTextReader(path);
                    obj.ImportXML(file);
                }
                catch (Exception e)
                {
                    FileInfo f = new FileInfo(path);
                    DateTime nowT = DateTime.Now;
                    // The backup name is the original name, a space, year-month-day, a space,
                    // hour-minute-second, then the original extension. The parts are not
                    // zero-padded, so a failure in the same second overwrites the earlier copy
                    // because of the true flag below.
                    FileInfo save = new FileInfo(_ErrorConfigFolderPath + @"\" + f.Name + " " + nowT.Year + "-" + nowT.Month + "-" + nowT.Day + " " + nowT.Hour + "-" + nowT.Minute + "-" + nowT.Second + f.Extension);
                    MessageBox.Show("Unable to setup " + purpose + ".\r\nDefault Applied.\r\n" + "File: " + f.FullName + "\r\nMoved To: " + save.FullName + "\r\nError Message:\r\n" + e.ToString(), "Parse Error");

                    // The error folder is created on demand, the first time a copy is needed.
                    if (!save.Directory.Exists)
                        save.Directory.Create();
                    f.CopyTo(save.FullName, true);
                }
                // The reader is closed on both the success and failure paths; a close error goes
                // only to the console.
                try
                { file.Close(); }
                catch (Exception e) { Console.WriteLine(e.ToString()); }
            }

            //File does not exist
            else
                MessageBox.Show(new FileInfo(path).FullName + " is missing.\r\nDefault Applied.\r\n", "File Missing");
        }

        /// <summary>
        /// Creates the parent folder if needed. The StreamWriter replaces any existing file, and
        /// WriteLine adds a trailing newline after the XML.
        /// </summary>
        void WriteToFile(string text, string outPath)
        {
            FileInfo finfo = new FileInfo(outPath);
            if (!finfo.Directory.Exists)
                finfo.Directory.Create();

            TextWriter w = new StreamWriter(outPath);
            w.WriteLine(text);
            w.Close();
        }

        public void WriteMediaGalleryConfig()
        {
            WriteToFile(_GalleryConfig.ExportXML(), _GalleryConfigPath);
        }

        public void WriteMediaGalleryData()
        {
            WriteToFile(_Gallery.ExportXML(), _GalleryDBPath);
        }

        public void WriteThumbManagerConfig()
        {
            WriteToFile(_ThumbManager.ExportXML(), _ThumbManagerConfigPath);
        }

        public void WriteSkinManagerConfig()
        {
            WriteToFile(_SkinManager.ExportXML(), _SkinManagerConfigPath);
        }

        public void WriteWindowManagerConfig()
        {
            WriteToFile(_WindowManager.ExportXML(), _WindowManagerConfigPath);
        }

        public void WriteApplicationManagerConfig()
        {
            WriteToFile(_ApplicationManager.ExportXML(), _ApplicationManagerConfigPath);
        }

        /// <summary>
        /// Writes all six files; each call rebuilds its XML from the object's current state.
        /// </summary>
        public void WriteAll()
        {
            WriteMediaGalleryConfig();
            WriteMediaGalleryData();
            WriteThumbManagerConfig();
            WriteSkinManagerConfig();
            WriteWindowManagerConfig();
            WriteApplicationManagerConfig();
        }

        //MFPath is used as a seed value, like a primary key
        public ImageFolder GetHome()
        {
            // Clones the whole gallery so Overview can reshape the copy without touching _Gallery.
            MediaGallery_Transformable mg = _Gallery.Clone();
            mg.Overview();
            return (_DataTransformer.MediaGalleryToImageFolder(mg, true));
        }

        public ImageFolder GetOverview(string MFPath)
        {
            // Find locates the folder for MFPath, and only that subtree is cloned and wrapped in a
            // fresh gallery. A path that Find cannot resolve is not handled here, which is why
            // GetView checks it first.
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_Gallery.Find(MFPath).Clone());
            mg.Overview();
            return _DataTransformer.MediaGalleryToImageFolder(mg, true);
        }

        public ImageFolder GetFolderGroupPreview(string MFPath)
        {
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_Gallery.Find(MFPath).Clone());
            mg.GroupView();
            return _DataTransformer.MediaGalleryToImageFolder(mg, true);
        }

        public ImageFolder GetFolderPreview(string MFPath)
        {
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_Gallery.Find(MFPath).Clone());
            mg.DetailedView();
            return _DataTransformer.MediaGalleryToImageFolder(mg, true);
        }

        public ImageFolder GetFolderGroup(string MFPath)
        {
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_Gallery.Find(MFPath).Clone());
            // Same steps as GetOneFolder except for the value passed to CutBranches: 1 here, 0
            // there.
            mg.CutBranches(1);
            mg.FlatenFolders();
            mg.RemoveEmptyFolders();
            return _DataTransformer.MediaGalleryToImageFolder(mg, false);
        }

        public ImageFolder GetOneFolder(string MFPath)
        {
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_Gallery.Find(MFPath).Clone());
            mg.CutBranches(0);
            mg.FlatenFolders();
            mg.RemoveEmptyFolders();
            return _DataTransformer.MediaGalleryToImageFolder(mg, false);
        }

        /// <summary>
        /// Builds the ImageFolder for the current navigation node. Home is the fallback when the
        /// node's path is not found in the gallery, and also for any display state the switch does
        /// not list.
        /// </summary>
        public ImageFolder GetView()
        {
            //Checks to make sure that the path is valid

            if (_Gallery.Find(_currentNavNode.Path) == null)
                return GetHome();

            //One of the show-able media galleries
            switch (_currentNavNode.DisplayMode)
            {
                case MyNavigationNode.DisplayState.Home:
                    return GetHome();
                case MyNavigationNode.DisplayState.Overview:
                    return GetOverview(_currentNavNode.Path);
                case MyNavigationNode.DisplayState.FolderGroupPreview:
                    return GetFolderGroupPreview(_currentNavNode.Path);
                case MyNavigationNode.DisplayState.FolderPreview:
                    return GetFolderPreview(_currentNavNode.Path);
                case MyNavigationNode.DisplayState.FolderGroup:
                    return GetFolderGroup(_currentNavNode.Path);
                case MyNavigationNode.DisplayState.OneFolder:
                    return GetOneFolder(_currentNavNode.Path);
            }

            //Catch All
            return GetHome(); //Not supposed to be here
        }
    }
}
