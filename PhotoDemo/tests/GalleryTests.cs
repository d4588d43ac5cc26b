/*
 * Builds real folders under a new temporary directory and checks that a gallery's settings XML and
 * its DB XML each read back into the state they were written from. xUnit makes a new instance for
 * each test, so every test gets its own root, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace PhotoDemo.Tests
{
    /// <summary>
    /// The gallery's settings (ToConfig and ParseConfig) and its DB (ToString and Parse), on
    /// folders made on disk.
    /// </summary>
    public class GalleryTests : IDisposable
    {
        /// <summary>
        /// Runs as the instance is built, once per test, so tests never share folders.
        /// </summary>
        private string _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            // The recursive delete also removes every nested folder and file a test wrote.
            Directory.Delete(_root, true);
        }

        private string Dir(string name)
        {
            return Directory.CreateDirectory(Path.Combine(_root, name)).FullName;
        }

        private static XmlTextReader Reader(string xml)
        {
            return new XmlTextReader(new StringReader(xml));
        }

        [Fact]
        public void ConfigRoundTripSetsExtensionsAndTheListedFolders()
        {
            string listed = Dir("Tom & Jerry");
            string kept = Dir("Kept");
            string unlisted = Dir("Unlisted");
            MediaGallery saved = new MediaGallery();
            saved.Add(kept);
            saved.Add(listed);
            // The extension lists are static. They are written into the XML here and changed
            // afterwards, so the asserts can show that ParseConfig restores them.
            MediaFolder._imageSupport = ".png";
            MediaFolder._videoSupport = ".mp4;.avi";
            string xml = saved.ToConfig();
            MediaFolder._imageSupport = ".jpg;.gif";
            MediaFolder._videoSupport = ".avi;.wmv";

            try
            {
                MediaGallery gallery = new MediaGallery();
                gallery.Add(unlisted);
                gallery.Add(kept);
                // Expected to replace the folder list with the saved folders in saved order,
                // dropping the unlisted one. The ampersand in a folder name tests escaping.
                gallery.ParseConfig(Reader(xml));

                Assert.Equal(new[] { kept, listed }, gallery._mediaFolders.Select(f => f.Path));
                Assert.Equal(".png", MediaFolder._imageSupport);
                Assert.Equal(".mp4;.avi", MediaFolder._videoSupport);
            }
            finally
            {
                // These fields are shared by every test, so they are reset here even when an
                // assert fails.
                MediaFolder._imageSupport = ".jpg;.gif";
                MediaFolder._videoSupport = ".avi;.wmv";
            }
        }

        [Fact]
        public void DBRoundTripKeepsTheTree()
        {
            // Dir creates Trip nested inside Pictures. notes.txt matches neither extension list,
            // so Pictures is expected to hold only the jpg.
            File.WriteAllText(Path.Combine(Dir("Pictures"), "a & b.jpg"), "");
            File.WriteAllText(Path.Combine(Dir("Pictures/Trip"), "c.gif"), "");
            File.WriteAllText(Path.Combine(_root, "Pictures", "Trip", "clip.wmv"), "");
            File.WriteAllText(Path.Combine(_root, "Pictures", "notes.txt"), "");
            MediaGallery gallery = new MediaGallery();
            gallery.Add(Path.Combine(_root, "Pictures"));
            string xml = gallery.ToString();

            MediaGallery parsed = new MediaGallery();
            parsed.Parse(Reader(xml));

            // Writing the parsed gallery out again and comparing the text checks that Parse kept
            // everything ToString wrote.
            Assert.Equal(xml, parsed.ToString());
            MediaFolder pictures = Assert.Single(parsed._mediaFolders);
            Assert.EndsWith("a & b.jpg", Assert.Single(pictures._imagePaths));
            // Trip is not a top-level folder, so Find must reach it below Pictures.
            MediaFolder trip = parsed.Find(Path.Combine(_root, "Pictures", "Trip"));
            Assert.EndsWith("c.gif", Assert.Single(trip._imagePaths));
            Assert.EndsWith("clip.wmv", Assert.Single(trip._videoPaths));
        }
    }
}
