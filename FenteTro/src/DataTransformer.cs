using System.Collections.ObjectModel;

namespace FenteTro
{
    /// <summary>
    /// Turns a transformed gallery into the ImageFolder a window shows, and hands its images to the
    /// thumb threads.
    /// </summary>
    public class DataTransformer
    {
        public ThumbManagerMultiThreaded thumbManager = new ThumbManagerMultiThreaded();

        /// <summary>
        /// Reads only the root folders, since every view's transform leaves the gallery flat.
        /// getThumb is false for the folder views, which show the images themselves. The previous
        /// view's pending thumbs are dropped first.
        /// </summary>
        public ImageFolder MediaGalleryToImageFolder(MediaGallery_Transformable mediaGallery, bool getThumb)
        {
            thumbManager.ClearQ();

            ImageFolder view = new ImageFolder();
            Collection<ThumbManagerMultiThreaded.QNode> nodes = new Collection<ThumbManagerMultiThreaded.QNode>();
            foreach (MediaFolder mediaFolder in mediaGallery._mediaFolders)
            {
                ImageFolder folder = new ImageFolder(mediaFolder.Name, mediaFolder.Path);
                foreach (string path in mediaFolder._imagePaths)
                {
                    ImageFile image = new ImageFile(path, thumbManager.TempImagePath);
                    folder._images.Add(image);
                    nodes.Add(new ThumbManagerMultiThreaded.QNode(path, image, ThumbManager.ThumbStatus.Waiting));
                }
                view._folders.Add(folder);
            }
            thumbManager.UpdateThumb(nodes, !getThumb);
            return view;
        }
    }
}
