using System;
using System.Collections.ObjectModel;
using System.IO;

namespace PhotoDemo
{
	/// <summary>
	/// A navigation node
	/// </summary>
	public class MyNavigationNode
	{
		/// <summary>
		/// The state of the displayed interface
		/// </summary>
		public enum DisplayState
		{ Home, Overview, FolderGroupPreview, FolderPreview, FolderGroup, OneFolder, OnePicture, EditPicture }

		public string Path;
		public DisplayState DisplayMode;

		/// <summary>
		/// Constructor
		/// </summary>
		public MyNavigationNode() { }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Path">The location hold the picture</param>
		/// <param name="DisplayMode">The type of operation to handle it</param>
		public MyNavigationNode(string Path, DisplayState DisplayMode)
		{ this.Path = Path; this.DisplayMode = DisplayMode; }
	}

	/// <summary>
	///	Gere le parcours de dossiers
	/// </summary>
	public class MyNavigation
	{
		Collection<MyNavigationNode> _navThread = new Collection<MyNavigationNode>();
		/// <summary>
		/// -1 means that no node has been added yet.
		/// </summary>
		int _currentKey = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		public MyNavigation() { }

		/// <summary>
		/// Add a node to the navigation
		/// </summary>
		/// <param name="navNode">The node to add</param>
		public void Add(MyNavigationNode navNode)
		{
			// Adding after stepping back drops every forward entry, as a browser does. The check
			// skips trimming while nothing is current.
			if (!(_currentKey + 1 <= 0))
				while (_currentKey + 1 < _navThread.Count)
					_navThread.RemoveAt(_navThread.Count - 1);
			_currentKey++;
			_navThread.Add(navNode);
		}

		/// <summary>
		/// Get the current node
		/// </summary>
		/// <returns>The asked node</returns>
		public MyNavigationNode Get()
		{ return Get(_currentKey); }

		/// <summary>
		/// Get a node
		/// </summary>
		/// <param name="Key">The index of the node</param>
		/// <returns>The asked node</returns>
		public MyNavigationNode Get(int Key)
		{ _currentKey = Key; return _navThread[_currentKey]; }

		/// <summary>
		/// Get the previous node
		/// </summary>
		/// <returns>The asked node</returns>
		public MyNavigationNode Previous()
		{ if (_currentKey <= 0) return null; _currentKey--; return _navThread[_currentKey]; }

		/// <summary>
		/// Get the next node
		/// </summary>
		/// <returns>The asked node</returns>
		public MyNavigationNode Next()
		{ if (_currentKey + 1 >= _navThread.Count) return null; _currentKey++; return _navThread[_currentKey]; }

		/// <summary>
		/// Convert the older steps to a string list
		/// </summary>
		/// <returns>The back path list</returns>
		public Collection<string> ToHistoryString()
		{ Collection<string> strList = new Collection<string>(); for (int i = 0; i < _currentKey; i++) strList.Add(_navThread[i].Path); return strList; }

		/// <summary>
		/// Convert the future steps to a string list
		/// </summary>
		/// <returns>The next path list</returns>
		public Collection<string> ToFutureString()
		{ Collection<string> strList = new Collection<string>(); for (int i = _currentKey + 1; i < _navThread.Count; i++) strList.Add(_navThread[i].Path); return strList; }

		/// <summary>
		/// Convert the navigation list to a string list
		/// </summary>
		/// <returns>The path list</returns>
		public new Collection<string> ToString()
		{ Collection<string> strList = new Collection<string>(); for (int i = 0; i < _navThread.Count; i++) strList.Add(_navThread[i].Path); return strList; }
	}
}
