using System.Collections.ObjectModel;
using System.IO;

namespace PhotoDemo
{
	/// <summary>
	/// A media gallery, that can change itself
	/// </summary>
	public class MediaGallery_Transformable : MediaGallery
	{
		/// <summary>
		/// How to reduce the detail of an overview
		/// </summary>
		public enum ReduceDetailOption
		{
			/// <summary>
			/// Continues: 1,2,3,4,...
			/// </summary>
			Continues,
			/// <summary>
			/// Uniform: 1,5,9,13,...
			/// </summary>
			Uniform,
			/// <summary>
			/// Spectrum: 1,15,30,45,...
			/// </summary>
			Spectrum
		}

		/// <summary>
		/// How to reduce the detail of an overview
		/// </summary>
		public static ReduceDetailOption _reduceDetailOption = ReduceDetailOption.Spectrum;
		
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public MediaGallery_Transformable() : base() { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaFolder">To add as kind of root folder</param>
		public MediaGallery_Transformable(MediaFolder mediaFolder)
			: base(mediaFolder) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="CollectionMF">To add as a first list of root folders</param>
		public MediaGallery_Transformable(Collection<MediaFolder> CollectionMF)
			: base(CollectionMF) { }
		#endregion

		#region Clone
		/// <summary>
		/// Clones this gallery
		/// </summary>
		/// <returns>The clone</returns>
		public MediaGallery_Transformable Clone()
		{
			MediaGallery_Transformable cloneMediaGallery = new MediaGallery_Transformable();
			// Each root folder is cloned through MediaFolder.Clone, so the transformations on the
			// clone work on its own folder objects.
			foreach (MediaFolder mFolder in this._mediaFolders)
				cloneMediaGallery._mediaFolders.Add(mFolder.Clone());

			return cloneMediaGallery;
		}
		#endregion

		#region Transformations
		/// <summary>
		/// Generates an overview, one image, one video, no folders
		/// </summary>
		public void Overview()
		{ Overview(1, 1); }

		/// <summary>
		/// Generates an overview, no folders
		/// </summary>
		/// <param name="imageToCount">To this count of images, at least 1</param>
		/// <param name="videoToCount">To this count of videos, at least 1</param>
		public void Overview(int imageToCount, int videoToCount)
		{
			// Thinning comes first, so each folder is cut to the count before the merge. A merged
			// folder can therefore hold up to the count times the number of folders merged into
			// it.
			ReducedMediaCollection(imageToCount, videoToCount);
			// -1 merges every level into the root folders, so no subfolders remain.
			MergeLeaves(-1);
			RemoveEmptyFolders();
		}

		/// <summary>
		/// Generates a detailed view, all medias, all sub-folders
		/// </summary>
		public void DetailedView()
		{ DetailedView(-1, -1); }

		/// <summary>
		/// Generates a detailed view, all sub-folders
		/// </summary>
		/// <param name="imageToCount">To this count of images, -1 to avoid reduction</param>
		/// <param name="videoToCount">To this count of videos, -1 to avoid reduction</param>
		public void DetailedView(int imageToCount, int videoToCount)
		{
			ReducedMediaCollection(imageToCount, videoToCount);
			// Flattening happens after thinning, so each flattened folder keeps its own reduced
			// list.
			FlatenFolders();
			RemoveEmptyFolders();
		}

		/// <summary>
		/// Generates an overview, grouped medias, grouped sub-folders
		/// </summary>
		public void GroupView() { GroupView(5, 5, 1); }

		/// <summary>
		/// Generates an overview
		/// </summary>
		/// <param name="imageToCount">To this count of images, -1 to avoid reduction</param>
		/// <param name="videoToCount">To this count of videos, -1 to avoid reduction</param>
		/// <param name="GroupLevel">Group leaves up to this level</param>
		public void GroupView(int imageToCount, int videoToCount, int GroupLevel)
		{
			ReducedMediaCollection(imageToCount, videoToCount);
			// Merging must run before flattening, because flattening copies only paths and the
			// links to subfolders are lost.
			MergeLeaves(GroupLevel);
			FlatenFolders();
			RemoveEmptyFolders();
		}

		/// <summary>
		/// Cuts the hierarchical structure
		/// </summary>
		/// <param name="keepLevel">The level to keep. 0 = keep rooth folders only, -1 = keep everything</param>
		public void CutBranches(int keepLevel)
		{
			foreach (MediaFolder mFolder in _mediaFolders)
				ST_CutBranches(mFolder, keepLevel);
		}

		/// <summary>
		/// Restructures the media folders to one unique hierarchical level
		/// </summary>
		public void FlatenFolders()
		{
			Collection<MediaFolder> outputFolders = new Collection<MediaFolder>();
			foreach (MediaFolder mFolder in _mediaFolders)
				ST_FlatenFolders(mFolder, outputFolders);
			_mediaFolders = outputFolders;
		}

		/// <summary>
		/// Merges medias of a level to the folders of the upper level up to a defined generation
		/// </summary>
		/// <param name="upLevel">To the upper level, -1 = one unique level</param>
		public void MergeLeaves(int upLevel)
		{
			foreach (MediaFolder mFolder in _mediaFolders)
				ST_MergeLeaves(mFolder, upLevel);
		}

		/// <summary>
		/// Reduces the media collection at any children level
		/// </summary>
		/// <param name="imageToCount">The image count to reduce each level at. 0 to hide medias, -1 to avoid reduction</param>
		/// <param name="videoToCount">The video count to reduce each level at. -1 to avoid reduction</param>
		public void ReducedMediaCollection(int imageToCount, int videoToCount)
		{
			foreach (MediaFolder mFolder in _mediaFolders)
				ST_ReducedCollection(mFolder, imageToCount, videoToCount);
		}

		/// <summary>
		/// Removes folders that are empty
		/// </summary>
		public void RemoveEmptyFolders()
		{
			// Subfolders are pruned first, so that a root counts as empty only after its empty
			// children are gone.
			foreach (MediaFolder mFolder in _mediaFolders)
				ST_RemoveEmptyFolders(mFolder);
			Collection<MediaFolder> outputFolders = new Collection<MediaFolder>();
			foreach (MediaFolder mFolder in _mediaFolders)
				if (!mFolder.IsEmpty) outputFolders.Add(mFolder);
			_mediaFolders = outputFolders;
		}

		/// <summary>
		/// Merges all folders to one unique folder at root level
		/// </summary>
		public void MergeToOneFolder()
		{
			MediaFolder mFolder = new MediaFolder();
			foreach (MediaFolder sourceFolder in _mediaFolders)
			{
				// The first folder sets the directory. A later folder replaces it when the current
				// directory path is longer than that folder's own path, so the shortest one is kept.
				if (mFolder.Path == "" ||
					mFolder.Directory.FullName.Length > sourceFolder.Directory.FullName.Length)
					mFolder.Directory_NoUpdate = sourceFolder.Directory;
				foreach (string path in sourceFolder._imagePaths)
					mFolder._imagePaths.Add(path);
				foreach (string path in sourceFolder._videoPaths)
					mFolder._videoPaths.Add(path);
			}
			// All folders are replaced by one folder holding every image and video path;
			// subfolders of the roots are dropped.
			_mediaFolders = new Collection<MediaFolder>();
			_mediaFolders.Add(mFolder);
		}
		#endregion

		#region ST Transformations
		/// <summary>
		/// Cuts the hierarchical structure
		/// </summary>
		/// <param name="mediaFolder">The folder to operate in</param>
		/// <param name="keepLevel">The level to keep. 0 = keep rooth folders only, -1 = keep everything</param>
		public static void ST_CutBranches(MediaFolder mediaFolder, int keepLevel)
		{
			// A negative level leaves the tree as it is. Zero clears the children, and each level
			// down uses one less.
			if (keepLevel < 0) return;
			else if (keepLevel == 0) mediaFolder._subFolders.Clear();
			else foreach (MediaFolder subFolder in mediaFolder._subFolders)
					ST_CutBranches(subFolder, keepLevel - 1);
		}

		/// <summary>
		/// Restructures the media folders to one unique hierarchical level
		/// </summary>
		/// <param name="mediaFolder">The folder to operate in</param>
		/// <param name="outputFolders">A reference to where to put the result</param>
		public static void ST_FlatenFolders(MediaFolder mediaFolder, Collection<MediaFolder> outputFolders)
		{
			// The output folders are new objects without subfolders. They share the directory but
			// not the path collections of the source tree.
			MediaFolder clone = new MediaFolder();
			clone.Directory_NoUpdate = mediaFolder.Directory;
			foreach (string path in mediaFolder._imagePaths)
				clone._imagePaths.Add(path);
			foreach (string path in mediaFolder._videoPaths)
				clone._videoPaths.Add(path);
			outputFolders.Add(clone);

			foreach (MediaFolder subFolder in mediaFolder._subFolders)
				ST_FlatenFolders(subFolder, outputFolders);
		}

		/// <summary>
		/// Merges medias of a level to the folders of the upper level up to a defined generation
		/// </summary>
		/// <param name="mediaFolder">The folder to operate in</param>
		/// <param name="upLevel">To the upper level, -1 = one unique level</param>
		public static void ST_MergeLeaves(MediaFolder mediaFolder, int upLevel)
		{
			// Counting down from a negative level never reaches 0, so -1 repeats until a pass
			// reports no children left. Positive values run at most that many passes.
			for (int i = upLevel; i != 0; i--)
				if (!ST_MergeLeaves_OneLevelUp(mediaFolder))
					return;
		}

		/// <summary>
		/// Merges medias of a level to the folders of the upper level up to a defined generation
		/// </summary>
		/// <param name="mediaFolder">The folder to operate in</param>
		/// <returns>If the level still have some children</returns>
		static bool ST_MergeLeaves_OneLevelUp(MediaFolder mediaFolder)
		{
			// A folder without subfolders has nothing to merge; returning false stops the loop in
			// ST_MergeLeaves.
			if (mediaFolder._subFolders.Count == 0) return false;

			bool leavesOfLeaves = true;
			foreach (MediaFolder subFolder in mediaFolder._subFolders)
				if (subFolder._subFolders.Count > 0)
				{
					leavesOfLeaves = false;
					break;
				}

			// Only the deepest level is merged per pass, and only when every child is a leaf.
			// Otherwise the pass goes down one level, so each call lifts the tree by one
			// generation.
			if (leavesOfLeaves)
			{
				foreach (MediaFolder subFolder in mediaFolder._subFolders)
				{
					foreach (string path in subFolder._imagePaths)
						mediaFolder._imagePaths.Add(path);
					foreach (string path in subFolder._videoPaths)
						mediaFolder._videoPaths.Add(path);
				}
				mediaFolder._subFolders.Clear();
			}
			else foreach (MediaFolder subFolder in mediaFolder._subFolders)
					ST_MergeLeaves_OneLevelUp(subFolder);
			return true;
		}

		/// <summary>
		/// Reduces the media collection at any children level
		/// </summary>
		/// <param name="mediaFolder">The folder to operate in</param>
		/// <param name="imageToCount">The image count to reduce each level at</param>
		/// <param name="videoToCount">The video count to reduce each level at</param>
		public static void ST_ReducedCollection(MediaFolder mediaFolder, int imageToCount, int videoToCount)
		{
			mediaFolder._imagePaths = ST_ReducedCollection(mediaFolder._imagePaths, imageToCount);
			mediaFolder._videoPaths = ST_ReducedCollection(mediaFolder._videoPaths, videoToCount);
			foreach (MediaFolder subFolder in mediaFolder._subFolders)
				ST_ReducedCollection(subFolder, imageToCount, videoToCount);
		}

		/// <summary>
		/// Reduces a collection to a desired count
		/// </summary>
		/// <param name="list">The list to reduce</param>
		/// <param name="toCount">The new count. 0 to hide items, -1 to avoid reduction</param>
		/// <returns>The result</returns>
		public static Collection<string> ST_ReducedCollection(Collection<string> list, int toCount)
		{
			Collection<string> newList = new Collection<string>();
			// A negative count returns the same collection instance, not a copy, so the folder
			// keeps its original list.
			if (toCount < 0) return list;
			if (toCount == 0) return newList;

			if (list.Count == 0) return newList;
			
			// A list already at or below the target count is returned as it is; the modes below
			// only run when thinning is needed.
			if (list.Count <= toCount) return list;

			int index;
			switch (_reduceDetailOption)
			{
				case ReduceDetailOption.Continues:
					for (index = 0; index < toCount; index++)
						newList.Add(list[index]);
					break;
				case ReduceDetailOption.Uniform:
					// The step is (Count + 1) / toCount, so the result may hold more or fewer
					// items than toCount. Example: 10 items to 3 gives a step of 3 and picks
					// indexes 0, 3, 6 and 9.
					for (index = 0; index < list.Count; index += (list.Count + 1) / toCount)
						newList.Add(list[index]);
					break;
				case ReduceDetailOption.Spectrum:
					// This picks exactly toCount items spread evenly over the list. Example: 10
					// items to 4 picks indexes 0, 2, 5 and 7, with the fractional positions
					// truncated.
					for (index = 0; index < toCount; index++)
						newList.Add(list[(int)((double)list.Count / toCount * index)]);
					break;
			}
			return newList;
		}

		/// <summary>
		/// Removes folders that are empty
		/// </summary>
		/// <param name="mediaFolder">The folder to operate in</param>
		public static void ST_RemoveEmptyFolders(MediaFolder mediaFolder)
		{
			Collection<MediaFolder> newList = new Collection<MediaFolder>();
			foreach (MediaFolder subFolder in mediaFolder._subFolders)
			{
				// Children are pruned before the IsEmpty check, so a folder whose only content was
				// empty subfolders is removed too.
				ST_RemoveEmptyFolders(subFolder);
				if (!subFolder.IsEmpty) newList.Add(subFolder);
			}
			mediaFolder._subFolders = newList;
		}
		#endregion
	}
}
