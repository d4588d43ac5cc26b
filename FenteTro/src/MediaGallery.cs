/*
 * Keeps an ordered list of root media folders that can be cloned, refreshed, searched and saved to
 * or loaded from XML, and ignores additions whose path matches an existing root regardless of
 * case. The derived transformable gallery reshapes that tree for display. Each view first thins
 * the image and video paths in every folder, then collapses or flattens the folder hierarchy, and
 * finally prunes folders left empty. The thinning strategy is one static setting for all
 * instances, and several steps replace the root list with a new collection instead of editing it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;
using System.Xml;

namespace FenteTro
{
    public class MediaGallery : IXMLExportImport
    {
        /// <summary>
        /// Public and replaced wholesale by several transformations, so a reference to the old
        /// collection held elsewhere stops tracking this gallery.
        /// </summary>
        public Collection<MediaFolder> _mediaFolders = new Collection<MediaFolder>();

        public MediaGallery()
        {

        }
        public MediaGallery(MediaFolder mediaFolder)
        {
            _mediaFolders.Add(mediaFolder);
        }
        /// <summary>
        /// Stores the passed collection itself, so changes through either reference affect both.
        /// </summary>
        public MediaGallery(Collection<MediaFolder> CollectionMF)
        {
            _mediaFolders = CollectionMF;
        }

        /// <summary>
        /// Each folder goes through MediaFolder.Clone, and the new gallery gets its own root list.
        /// </summary>
        public MediaGallery Clone()
        {
            MediaGallery mediaGallery = new MediaGallery();
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                mediaGallery._mediaFolders.Add(mediaFolder.Clone());
            }
            return mediaGallery;
        }
        public void Update()
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                mediaFolder.Update();
            }
        }
        public void Reconcile()
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                mediaFolder.Reconcile();
            }
        }
        /// <summary>
        /// Returns the first non-null result of MediaFolder.Find over the roots in order, or null
        /// when none matches.
        /// </summary>
        public MediaFolder Find(string folderPath)
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                MediaFolder result = mediaFolder.Find(folderPath);
                if (result != null)
                    return result;
            }
            return null;
        }

        public override string ToString()
        {
            return ExportXML();
        }
        public string ExportXML()
        {
            string content = "<MediaGallery>\r\n";
            content += "<_mediaFolders>\r\n";
            foreach (var obj in _mediaFolders)
            {
                content += obj.ExportXML();
            }
            content += "</_mediaFolders>\r\n";
            content += "</MediaGallery>\r\n";
            return content;
        }
        /// <summary>
        /// Mirrors ExportXML: the two start tags, then MediaFolder elements until the next element
        /// is something else, then the two end tags. Folders read here are appended to whatever the
        /// list already holds.
        /// </summary>
        public void ImportXML(XmlTextReader reader)
        {
            reader.ReadStartElement("MediaGallery");
            reader.ReadStartElement("_mediaFolders");
            while (reader.IsEmptyElement) reader.Read();
            while (reader.IsStartElement("MediaFolder"))
            {
                MediaFolder mf = new MediaFolder();
                mf.ImportXML(reader);
                _mediaFolders.Add(mf);

                while (reader.IsEmptyElement) reader.Read();
            }
            reader.ReadEndElement();
            reader.ReadEndElement();
        }

        /// <summary>
        /// Paths are compared after ToUpper, so C:\Pics and c:\pics count as one root and the
        /// second is dropped without notice.
        /// </summary>
        public void Add(MediaFolder mediaFolder)
        {
            bool allowAdd = true;
            foreach (MediaFolder mf in _mediaFolders)
            {
                if (mf.Path.ToUpper() == mediaFolder.Path.ToUpper())
                {
                    allowAdd = false;
                    break;
                }
            }
            if (allowAdd)
                _mediaFolders.Add(mediaFolder);
        }
        /// <summary>
        /// Same duplicate rule as the overload above; the folder is constructed only for a new
        /// path.
        /// </summary>
        public void Add(string path)
        {
            bool allowAdd = true;
            foreach (MediaFolder mf in _mediaFolders)
            {
                if (mf.Path.ToUpper() == path.ToUpper())
                {
                    allowAdd = false;
                    break;
                }
            }
            if (allowAdd)
                _mediaFolders.Add(new MediaFolder(path));
        }
        /// <summary>
        /// The argument is normalized through FileInfo.FullName, so a relative path can match a
        /// stored absolute one; only the first match is removed, and the break keeps the foreach
        /// from going on over the changed collection.
        /// </summary>
        public void Remove(string path)
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                if (mediaFolder.Path.ToUpper() == new FileInfo(path).FullName.ToUpper())
                {
                    _mediaFolders.Remove(mediaFolder);
                    break;
                }
            }
        }
        /// <summary>
        /// toIndex counts positions in the list after the folder is removed and must lie between 0
        /// and that count. Example: with roots A, B, C, moving A to 2 gives B, C, A.
        /// </summary>
        public void Move(string path, int toIndex)
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                if (mediaFolder.Path.ToUpper() == new FileInfo(path).FullName.ToUpper())
                {
                    _mediaFolders.Remove(mediaFolder);
                    _mediaFolders.Insert(toIndex, mediaFolder);
                    break;
                }
            }
        }
        public void ResetToDefault()
        {
            _mediaFolders.Clear();
            Add(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
        }
    }
    public class MediaGallery_Transformable : MediaGallery
    {
        public enum ReduceDetailOption { Continues, Uniform, Spectrum }
        /// <summary>
        /// Static, so one setting governs reductions in every instance.
        /// </summary>
        public static ReduceDetailOption _reduceDetailOption=ReduceDetailOption.Spectrum;

        public MediaGallery_Transformable()
            : base()
        {

        }
        public MediaGallery_Transformable(MediaFolder mediaFolder)
            : base(mediaFolder)
        {

        }
        public MediaGallery_Transformable(Collection<MediaFolder> CollectionMF)
            : base(CollectionMF)
        {

        }

        public new MediaGallery_Transformable Clone()
        {
            MediaGallery_Transformable mediaGallery = new MediaGallery_Transformable();
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                mediaGallery._mediaFolders.Add(mediaFolder.Clone());
            }
            return mediaGallery;
        }

        public void Overview()
        {
            Overview(1, 1);
        }
        /// <summary>
        /// Reducing before merging caps each folder first, so a merged root holds up to
        /// imageToCount images from every folder it absorbs; MergeLeaves(-1) merges until no root
        /// has subfolders.
        /// </summary>
        public void Overview(int imageToCount, int videoToCount)
        {
            ReducedMediaCollection(imageToCount, videoToCount);
            MergeLeaves(-1);
            RemoveEmptyFolders();
        }

        public void DetailedView()
        {
            DetailedView(-1, -1);
        }
        /// <summary>
        /// Flattening makes every folder its own root holding only its own files; counts of -1 keep
        /// every file.
        /// </summary>
        public void DetailedView(int imageToCount, int videoToCount)
        {
            ReducedMediaCollection(imageToCount, videoToCount);
            FlatenFolders();
            RemoveEmptyFolders();
        }

        public void GroupView()
        {
            GroupView(5, 5, 1);
        }
        /// <summary>
        /// Merges the bottom level into parents GroupLevel times, then flattens the rest. Example
        /// with defaults 5, 5, 1: each folder keeps at most five images and five videos, leaf
        /// folders fold into their parents, and the survivors become separate roots.
        /// </summary>
        public void GroupView(int imageToCount, int videoToCount, int GroupLevel)
        {
            ReducedMediaCollection(imageToCount, videoToCount);
            MergeLeaves(GroupLevel);
            FlatenFolders();
            RemoveEmptyFolders();
        }

        /// <summary>
        /// keepLevel 0 clears each root's subfolders, 1 keeps one level below the roots, and a
        /// negative value changes nothing.
        /// </summary>
        public void CutBranches(int keepLevel)
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                ST_CutBranches(mediaFolder, keepLevel);
            }
        }
        /// <summary>
        /// Builds a new root list depth-first, parent before children, so a root with two
        /// subfolders becomes three roots.
        /// </summary>
        public void FlatenFolders()
        {
            Collection<MediaFolder> new_mediaFolders = new Collection<MediaFolder>();
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                ST_FlatenFolders(mediaFolder, new_mediaFolders);
            }
            _mediaFolders = new_mediaFolders;
        }
        public void MergeLeaves(int upLevel)
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                ST_MergeLeaves(mediaFolder, upLevel);
            }
        }
        public void ReducedMediaCollection(int imageToCount, int videoToCount)
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                ST_ReducedCollection(mediaFolder, imageToCount, videoToCount);
            }
        }
        /// <summary>
        /// Prunes empty subfolders bottom-up first, so a root whose children all vanished can then
        /// be dropped; what counts as empty is decided by MediaFolder.IsEmpty.
        /// </summary>
        public void RemoveEmptyFolders()
        {
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                ST_RemoveEmptyFolders(mediaFolder);
            }

            Collection<MediaFolder> new_mediaFolders = new Collection<MediaFolder>();
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                if (!mediaFolder.IsEmpty)
                    new_mediaFolders.Add(mediaFolder);
            }
            _mediaFolders = new_mediaFolders;
        }

        /// <summary>
        /// The new root uses the directory of the root with the shortest path, the first of equals,
        /// and it collects the files of every root but none of their subfolders.
        /// </summary>
        public void MergeToOneFolder()
        {
            //find the top folder
            MediaFolder topFolder = new MediaFolder();
            foreach (MediaFolder mediaFolder in _mediaFolders)
            {
                if (topFolder.Path == "" || topFolder.Directory.FullName.Length > mediaFolder.Directory.FullName.Length)
                {
                    topFolder.Directory_NoUpdate = mediaFolder.Directory;
                }
                foreach (string obj in mediaFolder._imagePaths)
                {
                    topFolder._imagePaths.Add(obj);
                }
                foreach (string obj in mediaFolder._videoPaths)
                {
                    topFolder._videoPaths.Add(obj);
                }
            }

            _mediaFolders=new Collection<MediaFolder>();
            _mediaFolders.Add(topFolder);
        }

        public static void ST_CutBranches(MediaFolder mediaFolder, int keepLevel)
        {
            if (keepLevel < 0)
                return;
            if (keepLevel == 0)
            {
                mediaFolder._subFolders.Clear();
                return;
            }
            foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
            {
                ST_CutBranches(subMediaFolder, keepLevel - 1);
            }
        }
        /// <summary>
        /// Copies only the file paths into a new folder for the same directory, set through
        /// Directory_NoUpdate, then recurses; the copies have no subfolders.
        /// </summary>
        public static void ST_FlatenFolders(MediaFolder mediaFolder, Collection<MediaFolder> outputFolders)
        {
            MediaFolder outputFolder = new MediaFolder();
            outputFolder.Directory_NoUpdate = mediaFolder.Directory;
            foreach (string obj in mediaFolder._imagePaths)
            {
                outputFolder._imagePaths.Add(obj);
            }
            foreach (string obj in mediaFolder._videoPaths)
            {
                outputFolder._videoPaths.Add(obj);
            }
            outputFolders.Add(outputFolder);

            foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
            {
                ST_FlatenFolders(subMediaFolder, outputFolders);
            }
        }
        /// <summary>
        /// One merge pass per step; a negative upLevel never counts down to zero, so passes repeat
        /// until a pass reports no subfolders. Example: root → A → B folds B into A on pass one and
        /// A into the root on pass two, and pass three returns false.
        /// </summary>
        public static void ST_MergeLeaves(MediaFolder mediaFolder, int upLevel)
        {
            for (int i = upLevel; i != 0; i--)
            {
                if (!ST_MergeLeaves_OneLevelUp(mediaFolder))
                    return;
            }
        }
        /// <summary>
        /// When every child is a leaf, their paths are appended in child order and the children
        /// dropped; otherwise the pass recurses into each child, so only bottom groups merge.
        /// Returns false only when the folder had no subfolders.
        /// </summary>
        private static bool ST_MergeLeaves_OneLevelUp(MediaFolder mediaFolder)
        {
            if (mediaFolder._subFolders.Count == 0)
                return false;
            bool isLeafFolder = true;
            foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
            {
                if (subMediaFolder._subFolders.Count > 0)
                {
                    isLeafFolder = false;
                    break;
                }
            }
            if (isLeafFolder)
            {
                foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
                {
                    foreach (string path in subMediaFolder._imagePaths)
                    {
                        mediaFolder._imagePaths.Add(path);
                    }
                    foreach (string path in subMediaFolder._videoPaths)
                    {
                        mediaFolder._videoPaths.Add(path);
                    }
                }
                mediaFolder._subFolders.Clear();
            }
            else
            {
                foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
                {
                    ST_MergeLeaves_OneLevelUp(subMediaFolder);
                }
            }
            return true;
        }
        public static void ST_ReducedCollection(MediaFolder mediaFolder, int imageToCount, int videoToCount)
        {
            mediaFolder._imagePaths = ST_ReducedCollection(mediaFolder._imagePaths, imageToCount);
            mediaFolder._videoPaths = ST_ReducedCollection(mediaFolder._videoPaths, videoToCount);

            foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
            {
                ST_ReducedCollection(subMediaFolder, imageToCount, videoToCount);
            }
        }
        /// <summary>
        /// A negative count, or a list no longer than the count, returns the same collection
        /// instance, not a copy.
        /// </summary>
        public static Collection<string> ST_ReducedCollection(Collection<string> list, int toCount)
        {
            Collection<string> outputList = new Collection<string>();
            if (toCount < 0) //keep everything
                return list;
            if (toCount == 0 || list.Count == 0) //remove everything
                return outputList;
            if (list.Count <= toCount)
                return list;

            switch (_reduceDetailOption)
            {
                case ReduceDetailOption.Continues:
                    // Keeps the first toCount paths.
                    for (int i = 0; i < toCount;i++ )
                    {
                        outputList.Add(list[i]);
                    }
                    break;
                case ReduceDetailOption.Uniform:
                    // The step (Count + 1) / toCount is at least 1 because Count exceeds toCount
                    // here, and more than toCount paths can be kept: 10 paths to 3 step by 3 and
                    // keep indices 0, 3, 6, 9.
                    for (int i = 0; i < list.Count; i += ((list.Count+1) / toCount))
                    {
                        outputList.Add(list[i]);
                    }
                    break;
                case ReduceDetailOption.Spectrum:
                    for (int i = 0; i < toCount; i++)
                    {
                        // Fractional spacing truncated to an index: 10 paths to 3 use 10 / 3 ≈
                        // 3.33 and keep indices 0, 3, 6; i < toCount keeps every index below
                        // Count.
                        outputList.Add(list[(int)(((double)list.Count / toCount) * i)]);
                    }
                    break;
            }
            return outputList;
        }
        /// <summary>
        /// Children are pruned before their own emptiness is tested, so a chain of folders holding
        /// nothing disappears in one call; the folder passed in stays even when empty.
        /// </summary>
        public static void ST_RemoveEmptyFolders(MediaFolder mediaFolder)
        {
            Collection<MediaFolder> filteredFolders = new Collection<MediaFolder>();
            foreach (MediaFolder subMediaFolder in mediaFolder._subFolders)
            {
                ST_RemoveEmptyFolders(subMediaFolder);
                if (!subMediaFolder.IsEmpty)
                    filteredFolders.Add(subMediaFolder);

            }
            mediaFolder._subFolders = filteredFolders;
        }
    }
}
