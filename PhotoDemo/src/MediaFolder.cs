/*
 * Models a directory tree of media. Each node holds the image and video file paths found directly
 * in its directory, matched by extension, plus one child node per subdirectory. Assigning
 * Directory or Path scans the disk at once, and each child is built the same way, so one scan
 * walks the whole subtree. Directory_NoUpdate sets name, path and Uri without listing files, which
 * lets Clone and Parse rebuild a tree from memory or XML. ToString writes XML in exactly the
 * element order Parse reads back.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Xml;
namespace PhotoDemo
{
	public class MediaFolder
	{
		private Uri _uri;
		private DirectoryInfo _directory;
		private string        _name = "";
		private string 		  _path = "";

		/// <summary>
		/// Semicolon-separated, lowercase, with leading dots. They are compared with the lowercased
		/// file extension, so "PHOTO.JPG" gives ".jpg" and matches. These are static, so a change
		/// affects every instance at its next Update.
		/// </summary>
		public static string _imageSupport = ".jpg;.gif";
		public static string _videoSupport = ".avi;.wmv";

		public Collection<string> _imagePaths = new Collection<string>();
		public Collection<string> _videoPaths = new Collection<string>();
		public Collection<MediaFolder> _subFolders = new Collection<MediaFolder>();


		/// <summary>
		/// Leaves the directory unset until Directory or Directory_NoUpdate is assigned, as Clone
		/// and Parse do.
		/// </summary>
		public MediaFolder ()
		{

		}

		public MediaFolder(string path) : this(new DirectoryInfo(path))
		{
		}

		public MediaFolder(DirectoryInfo dir)
		{
			Directory = dir;
		}

		/// <summary>
		/// Deep copy: both path lists are copied and subfolders are cloned recursively, with no
		/// directory listing.
		/// </summary>
		public MediaFolder	Clone()
		{
			MediaFolder folder = new MediaFolder();

			folder.Directory_NoUpdate = this.Directory;

			foreach (string image in _imagePaths)
				folder._imagePaths.Add(image);

			foreach (string video in _videoPaths)
				folder._videoPaths.Add(video);

			foreach (MediaFolder mf in _subFolders)
				folder._subFolders.Add(mf.Clone());

			return folder;
		}


		public void Update()
		{
			string[] imageEXTs = _imageSupport.Split(";".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			string[] videoEXTs = _videoSupport.Split(";".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);


			// The collections are replaced rather than cleared, so earlier references to the old
			// collections keep their contents. A missing directory leaves this node empty.
			_imagePaths = new Collection<string>();
			_videoPaths = new Collection<string>();
			_subFolders = new Collection<MediaFolder>();
		
			if (!new DirectoryInfo(_path).Exists) return;
			// A fresh DirectoryInfo makes Exists and the listings below reflect the current disk
			// state.
			Directory_NoUpdate = new DirectoryInfo(_path);


			FileInfo[] list = _directory.GetFiles();

			for (int i=0; i<list.Length; i++)
			{
				FileInfo f = list[i];
				string ext = f.Extension.ToLower();

				foreach (string imageExt in imageEXTs)
					if (ext == imageExt) _imagePaths.Add(f.FullName);

				foreach (string videoExt in videoEXTs)
					if (ext == videoExt) _videoPaths.Add(f.FullName);
			}
			

			DirectoryInfo[] dirlist = _directory.GetDirectories();

			for (int i=0; i<dirlist.Length; i++)
			{
				DirectoryInfo dir = dirlist[i];
					// Each child constructor runs its own Update, so this recursion scans every
					// level below.
					_subFolders.Add(new MediaFolder(dir));
			}
		}

		public void Reconcile()
		{

			Collection<MediaFolder> keeperFolders = new Collection<MediaFolder>();

			// Keeps existing child objects whose directories still exist, so their cached contents
			// survive without a rescan.
			foreach (MediaFolder folder in _subFolders)
				if (new DirectoryInfo(folder.Path).Exists)
					keeperFolders.Add(folder);	

			_subFolders = keeperFolders;

			if (!new DirectoryInfo(_path).Exists) return;
			Directory_NoUpdate = new DirectoryInfo(_path);

			DirectoryInfo[] dirlist = _directory.GetDirectories();
		
			for (int i=0; i<dirlist.Length; i++)
			{
				DirectoryInfo dir = dirlist[i];
				// Paths are compared upper-cased, making the duplicate check case-insensitive.
				string path = dir.FullName.ToUpper();
				bool addIt = true;

				foreach (MediaFolder folder in _subFolders)
					if (folder.Path.ToUpper() == path) { addIt = false; break; }

				// Only subdirectories not already present are built, and each one scans its own
				// subtree.
				if (addIt) _subFolders.Add(new MediaFolder(dir));
			}
		}

		public MediaFolder	Find(string folderPath)
		{
			if (folderPath == null || folderPath == "") return null;
			// Pruning step: if this node's path is not a substring of the query's full path, the
			// search stops here. For example, with a root of C:\Photos and a query of
			// C:\photos\2020, the match passes and the search recurses.
			if (!(new FileInfo(folderPath).FullName.ToUpper().Contains(Path.ToUpper()))) return null;
			if (new FileInfo(folderPath).FullName.ToUpper() == _path.ToUpper()) return this;

			foreach (MediaFolder folder in _subFolders)
			{
				MediaFolder temp = folder.Find(folderPath);
				if (temp != null) return temp;
			}
			return null;
		}


		public override string ToString()
		{
			// Built by string concatenation. SecurityElement.Escape encodes characters such as <
			// and & inside the paths.
			string xml = "<MediaFolder>\r\n";

			xml = xml + "<_path>"+System.Security.SecurityElement.Escape(_path)+"</_path>\r\n";

			xml += "<_imagePaths>\r\n";
			foreach (string path in _imagePaths)
				xml = xml + "<_path>"+System.Security.SecurityElement.Escape(path)+"</_path>\r\n";
			xml += "</_imagePaths>\r\n";

			xml += "<_videoPaths>\r\n";
			foreach (string path in _videoPaths)
				xml = xml + "<_path>"+System.Security.SecurityElement.Escape(path)+"</_path>\r\n";
			xml += "</_videoPaths>\r\n";

			xml += "<_subFolders>\r\n";
			foreach (MediaFolder folder in _subFolders)
				xml += folder.ToString();
			xml += "</_subFolders>\r\n";

			xml += "</MediaFolder>\r\n";

			return xml;
		}

		/// <summary>
		/// Expects the reader at a MediaFolder start element. It appends to the existing
		/// collections, so it should run on a fresh instance.
		/// </summary>
		public void Parse(XmlTextReader reader)
		{
			reader.ReadStartElement("MediaFolder");

			reader.ReadStartElement("_path");
			Directory_NoUpdate = new DirectoryInfo(reader.ReadString());
			reader.ReadEndElement();

			reader.ReadStartElement("_imagePaths");
			while (reader.IsEmptyElement) reader.Read();
			while (reader.IsStartElement("_path"))
			{
				reader.ReadStartElement("_path");
				_imagePaths.Add(reader.ReadString());
				reader.ReadEndElement();
				while (reader.IsEmptyElement) reader.Read();
			}
			reader.ReadEndElement();

			reader.ReadStartElement("_videoPaths");
			while (reader.IsEmptyElement) reader.Read();
			while (reader.IsStartElement("_path"))
			{
				reader.ReadStartElement("_path");
				_videoPaths.Add(reader.ReadString());
				reader.ReadEndElement();
				while (reader.IsEmptyElement) reader.Read();
			}
			reader.ReadEndElement();
		
			reader.ReadStartElement("_subFolders");
			while (reader.IsEmptyElement) reader.Read();
			while (reader.IsStartElement("MediaFolder"))
			{
				MediaFolder folder = new MediaFolder();
				// The recursive call consumes the child's whole element, including its end tag.
				folder.Parse(reader);
				_subFolders.Add(folder);
				while (reader.IsEmptyElement) reader.Read();
			}
			reader.ReadEndElement();

			reader.ReadEndElement();
		}
		
		public string Name
		{
			get { return _name; }
		}
  
		public string Path
		{
			get { return _path; }
			set
			{
				// Assigning a path triggers a full rescan through the Directory setter.
				Directory = new DirectoryInfo(value);
			}
		}

		public Uri Uri
		{
			get { return _uri; }
		}

		public DirectoryInfo	Directory
		{
			get { return _directory; }
			set
			{
				Directory_NoUpdate = value;
				Update();
			}
		}

		public DirectoryInfo	Directory_NoUpdate
		{
			get { return _directory; }
			set
			{
				_directory = value;
				_name = _directory.Name;
				_path = _directory.FullName;
				_uri = new Uri(_path);

				// Only Name is marked this way. Path and Uri keep the real location.
				if (!_directory.Exists) _name += " IS MISSING";
			}
		}

		public bool	IsEmpty
		{
			// Reflects the last scan or parse, not the current disk contents.
			get	{ return _imagePaths.Count == 0 && _videoPaths.Count == 0 && _subFolders.Count == 0; }
		}
	}
}
