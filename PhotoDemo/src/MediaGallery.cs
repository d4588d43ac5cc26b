/*
 * Keeps a list of top-level media folders and passes clone, update, reconcile and find calls on to
 * each folder in turn. It has two XML forms. ToString and Parse write and read the full folder
 * data. ToConfig and ParseConfig store only the two support settings shared by every MediaFolder,
 * plus the folder paths. After ParseConfig, the list holds exactly the folders whose paths appear
 * in the config file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace PhotoDemo
{
	public class MediaGallery
	{
		public Collection<MediaFolder> _mediaFolders =
			new Collection<MediaFolder>();

		// simple constructor
		public MediaGallery() { }

		// constructor with one MediaFolder
		public MediaGallery(MediaFolder mediaFolder)
		{
			_mediaFolders.Add(mediaFolder);
		}

		// constructor with a collection of MediaFolders
		public MediaGallery(Collection<MediaFolder> CollectionMF)
		{
			// The caller's collection is kept by reference, not copied, so later adds and removes
			// here show up in it.
			_mediaFolders = CollectionMF;
		}

		// clone
		public MediaGallery Clone()
		{
			MediaGallery mgClone = new MediaGallery();
			foreach (MediaFolder mediaFolder in _mediaFolders)
			{
				// Each folder is cloned through MediaFolder.Clone, so the copy does not share this
				// gallery's list.
				mgClone._mediaFolders.Add(mediaFolder.Clone());
			}
			return mgClone;
		}

		// Update
		public void Update()
		{
			foreach (MediaFolder mediaFolder in _mediaFolders)
			{
				mediaFolder.Update();
			}
		}

		// Reconcile
		public void Reconcile()
		{
			foreach (MediaFolder mediaFolder in _mediaFolders)
			{
				mediaFolder.Reconcile();
			}
		}

		// Find
		public MediaFolder Find(string folderPath)
		{
			MediaFolder mfSelected;
			foreach (MediaFolder mediaFolder in _mediaFolders)
			{
				// Folders are searched in list order, and the first non-null match wins; an empty
				// list returns null.
				mfSelected = mediaFolder.Find(folderPath);
				if (mfSelected != null) // found
					return mfSelected;
			}
			return null;
		}

		// ToString
		public override string ToString()
		{
			string result = "<MediaGallery>\r\n";

			result += "<_mediaFolders>\r\n";
			foreach (MediaFolder mediaFolder in _mediaFolders)
			{
				result += mediaFolder.ToString();
			}
			result += "</_mediaFolders>\r\n";

			result += "</MediaGallery>\r\n";
			return result;
		}

		// Parse
		public void Parse(XmlTextReader reader)
		{
			// local variables
			MediaFolder mediaFolder;

			// process the XML representation of the object
			reader.ReadStartElement("MediaGallery");

			// MediaFolders
			reader.ReadStartElement("_mediaFolders");
			// Empty elements are stepped over so that the MediaFolder loop below does not stop on
			// them.
			while (reader.IsEmptyElement) // empty element "passes"
				reader.Read();
			while (reader.IsStartElement("MediaFolder"))
			{
				mediaFolder = new MediaFolder();
				mediaFolder.Parse(reader);
				// Parse appends to any folders already present and does no duplicate check, unlike
				// Add.
				_mediaFolders.Add(mediaFolder);
				while (reader.IsEmptyElement) // empty element "passes"
					reader.Read();
			}

			reader.ReadEndElement();

			// end MediaGallery
			reader.ReadEndElement();
		}

		// utilities
		public void Add(MediaFolder mediaFolder)
		{
			bool add = true;
			foreach (MediaFolder mf in _mediaFolders)
			{
				// Paths match case-insensitively, so "C:\Pics" and "c:\pics" count as the same
				// folder, and the duplicate is silently ignored.
				if (mf.Path.ToUpper() == mediaFolder.Path.ToUpper())
				{
					add = false;
					break;
				}
			}
			if (add) _mediaFolders.Add(mediaFolder);
		}
		public void Add(string path)
		{
			bool add = true;
			foreach (MediaFolder mf in _mediaFolders)
			{
				if (mf.Path.ToUpper() == path.ToUpper())
				{
					add = false;
					break;
				}
			}
			if (add) _mediaFolders.Add(new MediaFolder(path));
		}
		public void Remove(string path)
		{
			foreach (MediaFolder mf in _mediaFolders)
			{
				// The argument is first made absolute through FileInfo, so a relative path
				// resolves against the current directory. The break matters because continuing the
				// foreach after Remove would throw.
				if (mf.Path.ToLower() == new FileInfo(path).FullName.ToLower())
				{
					_mediaFolders.Remove(mf);
					break;
				}
			}
		}
		public string ToConfig() // serialize into configration file
		{
			string result = "<MediaGalleryConfig>\r\n";
			// These settings are static on MediaFolder, so every folder shares them.
			result += "<_imageSupport>" + MediaFolder._imageSupport + "</_imageSupport>\r\n";
			result += "<_videoSupport>" + MediaFolder._videoSupport + "</_videoSupport>\r\n";
			result += "<_mediaFolders>\r\n";
			foreach (MediaFolder mf in _mediaFolders)
			{
				// Escaping keeps characters such as & or < in a path from breaking the XML;
				// ReadString in ParseConfig returns the unescaped text.
				result += "<Path>" + SecurityElement.Escape(mf.Path) + "</Path>\r\n";
			}
			result += "</_mediaFolders>\r\n";
			result += "</MediaGalleryConfig>\r\n";
			return result;
		}
		public void ParseConfig(XmlTextReader reader)  // deserialize from configration file
		{
			// process the XML representation of the object
			reader.ReadStartElement("MediaGalleryConfig");

			// ImageSupport
			reader.ReadStartElement("_imageSupport");
			// This assignment changes the setting for every MediaFolder, not just this gallery's.
			MediaFolder._imageSupport = reader.ReadString();
			reader.ReadEndElement();

			// VideoSupport
			reader.ReadStartElement("_videoSupport");
			MediaFolder._videoSupport = reader.ReadString();
			reader.ReadEndElement();

			// MediaFolders
			Collection<string> pathes = new Collection<string>();
			reader.ReadStartElement("_mediaFolders");
			while (reader.IsEmptyElement) // empty element "passes"
				reader.Read();
			while (reader.IsStartElement("Path"))
			{
				reader.ReadStartElement("Path");
				pathes.Add(reader.ReadString());
				reader.ReadEndElement();
				while (reader.IsEmptyElement) // empty element "passes"
					reader.Read();
			}
			reader.ReadEndElement();

			// end MediaGalleryConfig
			reader.ReadEndElement();

			foreach (string path in pathes)
			{
				// Add skips paths already in the list, so existing folders keep their parsed
				// contents.
				Add(path);
			}

			// Remove items in MediaGallery which aren not in the MediaGaleryConfig
			Collection<MediaFolder> newMg = new Collection<MediaFolder>();
			// For example, a gallery holding A and B that reads a config listing B and C first
			// adds C, then keeps B and C in that order and drops A.
			foreach (MediaFolder mf in _mediaFolders)
			{
				foreach (string path in pathes)
				{
					if (mf.Path.ToLower() == new FileInfo(path).FullName.ToLower())
					{
						newMg.Add(mf);
						break;
					}
				}
			}
			// This swaps in a new list, so a collection passed to the constructor is no longer the
			// one this gallery changes.
			_mediaFolders = newMg;
		}
	}
}// PhotoDemo
