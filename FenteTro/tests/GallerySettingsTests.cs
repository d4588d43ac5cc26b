using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace FenteTro.Tests
{
    /// <summary>
    /// The two gallery files Manager writes and reads back: "Gallery Config.xml" through
    /// MediaGallery_Config and "Gallery DB.xml" through the gallery itself.
    /// </summary>
    public class GallerySettingsTests
    {
        private static XmlTextReader Reader(string xml)
        {
            return new XmlTextReader(new StringReader(xml));
        }

        [Fact]
        public void ConfigRoundTripSetsExtensionsAndTheListedFolders()
        {
            using (TestFolder disk = new TestFolder())
            {
                string listed = disk.Dir("Listed & Co");
                string kept = disk.Dir("Kept");
                string unlisted = disk.Dir("Unlisted");
                MediaGallery saved = new MediaGallery();
                saved.Add(kept);
                saved.Add(listed);
                MediaFolder._imageSupport = ".png;.jpg";
                MediaFolder._videoSupport = ".mp4";
                string xml = new MediaGallery_Config(saved).ExportXML();
                MediaFolder.ResetToDefault();

                try
                {
                    MediaGallery gallery = new MediaGallery();
                    gallery.Add(unlisted);
                    gallery.Add(kept);
                    MediaFolder keptFolder = gallery._mediaFolders[1];
                    new MediaGallery_Config(gallery).ImportXML(Reader(xml));

                    Assert.Equal(new[] { kept, listed }, gallery._mediaFolders.Select(f => f.Path));
                    Assert.Same(keptFolder, gallery._mediaFolders[0]);
                    Assert.Equal(".png;.jpg", MediaFolder._imageSupport);
                    Assert.Equal(".mp4", MediaFolder._videoSupport);
                }
                finally
                {
                    MediaFolder.ResetToDefault();
                }
            }
        }

        [Fact]
        public void GalleryDBRoundTripKeepsTheTree()
        {
            using (TestFolder disk = new TestFolder())
            {
                disk.Image("Pictures/a & b.jpg");
                disk.Image("Pictures/Trip/c.jpg");
                File.WriteAllText(Path.Combine(disk.Dir("Pictures/Trip"), "clip.avi"), "");
                MediaGallery gallery = new MediaGallery();
                gallery.Add(Path.Combine(disk.Root, "Pictures"));
                string xml = gallery.ExportXML();

                MediaGallery imported = new MediaGallery();
                imported.ImportXML(Reader(xml));

                Assert.Equal(xml, imported.ExportXML());
                MediaFolder trip = imported.Find(Path.Combine(disk.Root, "Pictures", "Trip"));
                Assert.Equal("c.jpg", Path.GetFileName(Assert.Single(trip._imagePaths)));
                Assert.Equal("clip.avi", Path.GetFileName(Assert.Single(trip._videoPaths)));
                Assert.EndsWith("a & b.jpg", Assert.Single(imported._mediaFolders[0]._imagePaths));
            }
        }
    }
}
