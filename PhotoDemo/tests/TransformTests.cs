/*
 * Checks that MergeToOneFolder folds a gallery's folders into one folder, whose path is the
 * shorter root and which holds the image paths of both.
 */
using System.IO;
using Xunit;

namespace PhotoDemo.Tests
{
    public class TransformTests
    {
        /// <summary>
        /// The folder is not created or scanned on disk; it gets exactly one image path.
        /// </summary>
        private static MediaFolder Folder(string path)
        {
            MediaFolder folder = new MediaFolder();
            folder.Directory_NoUpdate = new DirectoryInfo(path);
            folder._imagePaths.Add(Path.Combine(path, "a.jpg"));
            return folder;
        }

        [Fact]
        public void MergeToOneFolderTakesTheShortestRootAndEveryFile()
        {
            string top = Path.Combine(Path.GetTempPath(), "Top Folder");
            MediaGallery_Transformable gallery = new MediaGallery_Transformable(Folder(top));
            // This path is longer than Top Folder's under the same temp directory, so Top Folder
            // is the expected merged path.
            gallery._mediaFolders.Add(Folder(Path.Combine(Path.GetTempPath(), "B", "Deeper Folder")));
            gallery.MergeToOneFolder();
            MediaFolder merged = Assert.Single(gallery._mediaFolders);
            Assert.Equal(top, merged.Path);
            Assert.Equal(2, merged._imagePaths.Count);
        }
    }
}
