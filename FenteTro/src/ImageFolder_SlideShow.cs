/*
 * Keeps a circular window of consecutive images from _images in the middle collection, plus
 * one-image top and bottom strips for a two-step transition. InitOnScreenImages fills the window
 * backward from _topIndex. Next and Previous shift both window ends by one, wrapping around the
 * list, and swap one image in or out. _reverseOrder changes which end of the middle collection
 * receives the new image.
 */
using System.Collections.ObjectModel;

namespace FenteTro
{
	public class ImageFolder_SlideShow
	{
		public Collection<ImageFile_SlideShow> _images = new Collection<ImageFile_SlideShow>();
		private ObservableCollection<ImageFile_SlideShow> _top = new ObservableCollection<ImageFile_SlideShow>();
		private ObservableCollection<ImageFile_SlideShow> _middle = new ObservableCollection<ImageFile_SlideShow>();
		private ObservableCollection<ImageFile_SlideShow> _bottom = new ObservableCollection<ImageFile_SlideShow>();

		public ObservableCollection<ImageFile_SlideShow> OnScreenImagesTop {
			get { return _top; }
		}

		public ObservableCollection<ImageFile_SlideShow> OnScreenImagesMiddle {
			get { return _middle; }
		}

		public ObservableCollection<ImageFile_SlideShow> OnScreenImagesBottom {
			get { return _bottom; }
		}

		public int _topIndex = 0;
		public int _bottomIndex;
		public int _onScreenCount = 1;
		public bool _reverseOrder = false;

		public void InitOnScreenImages ()
		{
			_top.Clear ();
			_middle.Clear ();
			_bottom.Clear ();
			_bottomIndex = _topIndex;

			// Walking back and inserting at the front keeps the window in list order, newest last:
			// with 5 images, _topIndex 1 and count 3, the middle becomes images 4, 0, 1.
			for(int i=0; i<_onScreenCount; i++)
			{
				_middle.Insert (0, _images [_bottomIndex]);
				_bottomIndex = IndexDecrease (_bottomIndex);
			}
			// The loop steps back once too often, so this moves _bottomIndex onto the oldest shown
			// image, 4 in that example.
			_bottomIndex = IndexIncrease (_bottomIndex);
		}

		int IndexIncrease (int index)
		{
			index++;
			if(index > _images.Count-1)
				return 0;
			return index;
		}

		/// <summary>
		/// Going below zero wraps to the last image, mirroring IndexIncrease.
		/// </summary>
		int IndexDecrease (int index)
		{
			index--;
			if(index < 0)
				return _images.Count - 1;
			return index;
		}

		void IndexIncrease () {  _topIndex = IndexIncrease (_topIndex);   _bottomIndex = IndexIncrease (_bottomIndex);  }
		void IndexDecrease () {  _topIndex = IndexDecrease (_topIndex);   _bottomIndex = IndexDecrease (_bottomIndex);  }

		public void Previous ()
		{
            IndexDecrease();

			if(!_reverseOrder)
			{
				// In normal order the newest image sits last, so it leaves while the new bottom
				// image joins at the front.
				_middle.RemoveAt (_middle.Count - 1);
				_middle.Insert (0, _images [_bottomIndex]);
			}
			else
			{
				_middle.RemoveAt(0);	// take top off
				_middle.Add (_images[_bottomIndex]);
			}
		}

		public void Next ()
		{
            IndexIncrease();

			if(!_reverseOrder)
			{
				_middle.RemoveAt(0);
				_middle.Add (_images[_topIndex]);
			}
			else
			{
				_middle.RemoveAt(_middle.Count - 1);		// take bottom off
				_middle.Insert (0, _images[_topIndex]);
			}
		}

		public void Style_1_Step1 ()
		{
			_top.Clear ();
			// Top shows the image Next will bring in, bottom the current first middle image.
			_top.Add (_images [IndexIncrease (_topIndex)]);
			_bottom.Clear ();
			_bottom.Add (_middle [0]);
		}
		public void Style_1_Step2 ()
		{
			Next ();
		}

		public override string ToString ()
		{
			string str = "<Folder>\r\n";
			foreach (ImageFile_SlideShow img in _images)
				str += img.ToString () + "\r\n";
			str += "</Folder>\r\n";
			return str;
		}

		public string OnScreenImagesToString ()
		{
			string str = "<_onScreenimages>\r\n";
			foreach (ImageFile_SlideShow img in _middle)
				str += img.ToString () + "\r\n";
			str += "</_onScreenimages>\r\n";
			return str;
		}
	}
}
