using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Xunit;

namespace FenteTro.Tests
{
    /// <summary>
    /// The transforms behind Manager's views, on a tree built in memory:
    /// Root (6 images) / A (6) / AA (6), and Root / B (1), and Root / Empty.
    /// </summary>
    public class TransformTests
    {
        private static MediaFolder Folder(string path, int images, params MediaFolder[] subFolders)
        {
            MediaFolder folder = new MediaFolder();
            folder.Directory_NoUpdate = new DirectoryInfo(path);
            for (int i = 0; i < images; i++)
                folder._imagePaths.Add(Path.Combine(path, i + ".jpg"));
            foreach (MediaFolder subFolder in subFolders)
                folder._subFolders.Add(subFolder);
            return folder;
        }

        private static MediaGallery_Transformable Gallery()
        {
            string root = Path.Combine(Path.GetTempPath(), "Root");
            return new MediaGallery_Transformable(Folder(root, 6,
                Folder(Path.Combine(root, "A"), 6, Folder(Path.Combine(root, "A", "AA"), 6)),
                Folder(Path.Combine(root, "B"), 1),
                Folder(Path.Combine(root, "Empty"), 0)));
        }

        private static string[] Names(MediaGallery gallery)
        {
            return gallery._mediaFolders.Select(f => f.Directory.Name + ":" + f._imagePaths.Count + "/" + f._subFolders.Count).ToArray();
        }

        [Fact]
        public void OverviewMergesOneImageOfEachFolderIntoTheRoot()
        {
            MediaGallery_Transformable gallery = Gallery();
            gallery.Overview();
            Assert.Equal(new[] { "Root:4/0" }, Names(gallery));
        }

        [Fact]
        public void GroupViewMergesTheLowestLevelThenFlattens()
        {
            MediaGallery_Transformable gallery = Gallery();
            gallery.GroupView();
            Assert.Equal(new[] { "Root:5/0", "A:10/0", "B:1/0" }, Names(gallery));
        }

        [Fact]
        public void DetailedViewFlattensEveryFolderAndDropsTheEmptyOnes()
        {
            MediaGallery_Transformable gallery = Gallery();
            gallery.DetailedView();
            Assert.Equal(new[] { "Root:6/0", "A:6/0", "AA:6/0", "B:1/0" }, Names(gallery));
        }

        [Fact]
        public void CutBranchesKeepsTheGivenDepth()
        {
            MediaGallery_Transformable group = Gallery();
            group.CutBranches(1);
            group.FlatenFolders();
            group.RemoveEmptyFolders();
            Assert.Equal(new[] { "Root:6/0", "A:6/0", "B:1/0" }, Names(group));

            MediaGallery_Transformable one = Gallery();
            one.CutBranches(0);
            Assert.Equal(new[] { "Root:6/0" }, Names(one));

            MediaGallery_Transformable all = Gallery();
            all.CutBranches(-1);
            Assert.Equal(new[] { "Root:6/3" }, Names(all));
        }

        [Fact]
        public void MergeToOneFolderTakesTheShortestRootAndEveryFile()
        {
            string top = Path.Combine(Path.GetTempPath(), "Top Folder");
            MediaGallery_Transformable gallery = new MediaGallery_Transformable(Folder(top, 2));
            gallery._mediaFolders.Add(Folder(Path.Combine(Path.GetTempPath(), "B", "Deeper Folder"), 1));
            gallery.MergeToOneFolder();
            Assert.Equal(new[] { "Top Folder:3/0" }, Names(gallery));
        }

        [Fact]
        public void ReducedCollectionPicksByTheOption()
        {
            Collection<string> list = new Collection<string>(Enumerable.Range(0, 10).Select(i => i.ToString()).ToList());
            try
            {
                MediaGallery_Transformable._reduceDetailOption = MediaGallery_Transformable.ReduceDetailOption.Continues;
                Assert.Equal(new[] { "0", "1", "2" }, MediaGallery_Transformable.ST_ReducedCollection(list, 3));
                MediaGallery_Transformable._reduceDetailOption = MediaGallery_Transformable.ReduceDetailOption.Uniform;
                Assert.Equal(new[] { "0", "3", "6", "9" }, MediaGallery_Transformable.ST_ReducedCollection(list, 3));
                MediaGallery_Transformable._reduceDetailOption = MediaGallery_Transformable.ReduceDetailOption.Spectrum;
                Assert.Equal(new[] { "0", "2", "5", "7" }, MediaGallery_Transformable.ST_ReducedCollection(list, 4));

                Assert.Same(list, MediaGallery_Transformable.ST_ReducedCollection(list, -1));
                Assert.Same(list, MediaGallery_Transformable.ST_ReducedCollection(list, 10));
                Assert.Empty(MediaGallery_Transformable.ST_ReducedCollection(list, 0));
            }
            finally
            {
                MediaGallery_Transformable._reduceDetailOption = MediaGallery_Transformable.ReduceDetailOption.Spectrum;
            }
        }
    }
}
