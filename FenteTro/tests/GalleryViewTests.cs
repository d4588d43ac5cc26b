using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FenteTro.Tests
{
    /// <summary>
    /// The views as Manager builds them: a gallery scanned from disk, cloned, transformed, and
    /// turned into an ImageFolder whose items get their thumbs from the thumb threads.
    /// </summary>
    public class GalleryViewTests : IDisposable
    {
        private TestFolder _disk = new TestFolder();
        private DataTransformer _transformer = new DataTransformer();
        private MediaGallery_Transformable _gallery = new MediaGallery_Transformable();
        private string _pictures;

        public GalleryViewTests()
        {
            _transformer.thumbManager._DBPath = Path.Combine(_disk.Root, "Thumb DB");
            _transformer.thumbManager.CheckEmptyThumb();

            _pictures = _disk.Dir("Pictures");
            _disk.Image("Pictures/a.jpg");
            _disk.Image("Pictures/b.jpg");
            _disk.Image("Pictures/Trip/c.jpg");
            _gallery.Add(_pictures);
        }

        public void Dispose()
        {
            _transformer.thumbManager.StopThreads();
            _disk.Dispose();
        }

        private ImageFolder FolderPreview()
        {
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_gallery.Find(_pictures).Clone());
            mg.DetailedView();
            return _transformer.MediaGalleryToImageFolder(mg, true);
        }

        [Fact]
        public void PreviewItemsGetThumbsCreatedThenRetrievedFromTheThumbDB()
        {
            ImageFolder view = FolderPreview();

            Assert.Equal(new[] { "Pictures", "Trip" }, view.Folders.Select(f => f.Name));
            Assert.Equal(_gallery.Find(Path.Combine(_pictures, "Trip")).Path, view.Folders[1].Path);
            ImageFile[] images = view.Folders.SelectMany(f => f.Images).ToArray();
            Assert.Equal(new[] { "a.jpg", "b.jpg", "c.jpg" }, images.Select(i => Path.GetFileName(i.SourcePath)).OrderBy(n => n));

            ThumbStatus_Counter counter = _transformer.thumbManager._Counter1;
            TestFolder.WaitUntil(() => counter.Created == 3 && images.All(i => i.Path != _transformer.thumbManager.TempImagePath));
            Assert.Equal(0, counter.Waiting);
            foreach (ImageFile image in images)
            {
                Assert.NotEqual(image.SourcePath, image.Path);
                Assert.StartsWith(_transformer.thumbManager._DBPath, image.Path);
                Assert.True(File.Exists(image.Path));
            }

            ImageFolder again = FolderPreview();
            Assert.Equal(3, counter.Retrieved);
            Assert.Equal(images.Select(i => i.Path), again.Folders.SelectMany(f => f.Images).Select(i => i.Path));
        }

        [Fact]
        public void FolderViewItemsShowTheOriginals()
        {
            MediaGallery_Transformable mg = new MediaGallery_Transformable(_gallery.Find(_pictures).Clone());
            mg.CutBranches(0);
            mg.FlatenFolders();
            mg.RemoveEmptyFolders();
            ImageFolder view = _transformer.MediaGalleryToImageFolder(mg, false);

            ImageFolder folder = Assert.Single(view.Folders);
            Assert.Equal(2, folder.Images.Count);
            Assert.All(folder.Images, i => Assert.Equal(i.SourcePath, i.Path));
            Assert.Equal(2, _transformer.thumbManager._Counter1.Original);
        }

        [Fact]
        public void ItemsShowThePlaceholderUntilTheirThumbArrives()
        {
            // The thumb of a file that is not an image fails, so its item keeps the placeholder.
            File.WriteAllText(Path.Combine(_pictures, "broken.jpg"), "not an image");
            _gallery.Update();

            ImageFolder view = FolderPreview();

            ImageFile broken = view.Folders[0].Images.Single(i => i.SourcePath.EndsWith("broken.jpg"));
            TestFolder.WaitUntil(() => _transformer.thumbManager._Counter1.Creation_Failed == 1);
            Assert.Equal(_transformer.thumbManager.TempImagePath, broken.Path);
            Assert.True(File.Exists(broken.Path));
        }

        [Fact]
        public void NewViewsWhileThumbsAreQueuedLeaveTheThumbThreadsRunning()
        {
            // The broken file never gets a thumb, so every view queues it again.
            File.WriteAllText(Path.Combine(_pictures, "broken.jpg"), "not an image");
            _gallery.Update();
            for (int i = 0; i < 20000; i++)
                FolderPreview();

            File.Delete(Path.Combine(_pictures, "broken.jpg"));
            _disk.Image("Pictures/d.jpg");
            _gallery.Update();
            ImageFile added = FolderPreview().Folders[0].Images.Single(i => i.SourcePath.EndsWith("d.jpg"));
            TestFolder.WaitUntil(() => added.Path != _transformer.thumbManager.TempImagePath);
        }
    }
}
