using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using System.Xml;

namespace FenteTro
{
    /// <summary>
    /// The gallery's settings: the supported extensions, which are static on MediaFolder, and the
    /// paths of the gallery's root folders.
    /// </summary>
    public class MediaGallery_Config : IXMLExportImport
    {
        private MediaGallery _mediaGallery;

        public MediaGallery_Config(MediaGallery mediaGallery)
        {
            _mediaGallery = mediaGallery;
        }

        public string ExportXML()
        {
            string content = "<MediaGalleryConfig>\r\n";
            content += "<_imageSupport>" + MediaFolder._imageSupport + "</_imageSupport>\r\n";
            content += "<_videoSupport>" + MediaFolder._videoSupport + "</_videoSupport>\r\n";
            content += "<_mediaFolders>\r\n";
            foreach (MediaFolder mf in _mediaGallery._mediaFolders)
                content += "<Path>" + SecurityElement.Escape(mf.Path) + "</Path>\r\n";
            content += "</_mediaFolders>\r\n";
            content += "</MediaGalleryConfig>\r\n";
            return content;
        }

        /// <summary>
        /// Adds each listed folder the gallery lacks, then drops the gallery's folders that the
        /// file does not list, comparing full names without regard to case.
        /// </summary>
        public void ImportXML(XmlTextReader reader)
        {
            reader.ReadStartElement("MediaGalleryConfig");
            reader.ReadStartElement("_imageSupport");
            MediaFolder._imageSupport = reader.ReadString();
            reader.ReadEndElement();
            reader.ReadStartElement("_videoSupport");
            MediaFolder._videoSupport = reader.ReadString();
            reader.ReadEndElement();

            Collection<string> paths = new Collection<string>();
            reader.ReadStartElement("_mediaFolders");
            while (reader.IsEmptyElement) reader.Read();
            while (reader.IsStartElement("Path"))
            {
                reader.ReadStartElement("Path");
                paths.Add(reader.ReadString());
                reader.ReadEndElement();
                while (reader.IsEmptyElement) reader.Read();
            }
            reader.ReadEndElement();
            reader.ReadEndElement();

            foreach (string path in paths)
                _mediaGallery.Add(path);

            Collection<MediaFolder> listed = new Collection<MediaFolder>();
            foreach (MediaFolder mf in _mediaGallery._mediaFolders)
            {
                foreach (string path in paths)
                {
                    if (mf.Path.ToUpper() == new FileInfo(path).FullName.ToUpper())
                    {
                        listed.Add(mf);
                        break;
                    }
                }
            }
            _mediaGallery._mediaFolders = listed;
        }
    }
}
