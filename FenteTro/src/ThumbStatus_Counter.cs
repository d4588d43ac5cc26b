/*
 * Keeps one running count per ThumbManager.ThumbStatus value, which ThumbManager adds to as each
 * lookup, creation or refresh settles. Callers can add one, add a signed amount, move one from
 * Waiting to another status, merge a whole counter or reset, and each of these changes then raises
 * the change event. A Waiting count goes up when a thumb is queued and back down by one once it is
 * made, so it shows work still outstanding. Attempted sums the settled outcomes, and Result
 * exposes ToString, so one bound property shows every count.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FenteTro
{
	/// <summary>
	/// Counts thumb outcomes per status. Every change raises PropertyChanged only for "Result", so
	/// bindings should use Result rather than the single counts. Changes lock on the instance,
	/// because the thumb worker counts while the caller's thread does.
	/// </summary>
	public class ThumbStatus_Counter : INotifyPropertyChanged
	{
		// Create the NotifyPropertyChanged method to raise the event
		private PropertyChangedEventHandler _PropertyChanged;
		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _PropertyChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _PropertyChanged -= value; }
		}
		
		/// <summary>
		/// Called only from the synchronized methods, so handlers run on whichever thread made the
		/// change, the thumb worker included, while the instance lock is held.
		/// </summary>
		private void NotifyPropertyChanged(string info)
		{
			// Copied to a local first, so a handler removed on another thread between the null
			// check and the call cannot leave a null to invoke.
			PropertyChangedEventHandler handler = _PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(info));
		}

		//
		// variables
		//
		private long _Original = 0;
		private long _Original_Missing = 0;
		private long _DB_File = 0;
		private long _Created = 0;
		private long _Creation_Failed = 0;
		private long _Refreshed = 0;
		private long _Refresh_Failed = 0;
		private long _Retrieved = 0;
		private long _Waiting = 0;

		//
		// methods
		//
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Add(ThumbStatus_Counter counter)
		{
			// Merges every count of the other counter into this one, Waiting included.
			_Original += counter._Original;
			_Original_Missing += counter._Original_Missing;
			_DB_File += counter._DB_File;
			_Created += counter._Created;
			_Creation_Failed += counter._Creation_Failed;
			_Refreshed += counter._Refreshed;
			_Refresh_Failed += counter._Refresh_Failed;
			_Retrieved += counter._Retrieved;
			_Waiting += counter._Waiting;
			NotifyPropertyChanged("Result");
		}

		/// <summary>
		/// Not itself synchronized; the lock is taken in the overload it calls.
		/// </summary>
		public void Add(ThumbManager.ThumbStatus status)
		{
			Add(status, 1);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Add(ThumbManager.ThumbStatus status, long amount)
		{
			// amount may be negative, as the -1 that takes back a Waiting count. A status with no
			// case leaves every count as it is, yet the event is still raised.
			switch (status)
			{
				case ThumbManager.ThumbStatus.Original:
					_Original += amount;
					break;
				case ThumbManager.ThumbStatus.Original_Missing:
					_Original_Missing += amount;
					break;
				case ThumbManager.ThumbStatus.DB_File:
					_DB_File += amount;
					break;
				case ThumbManager.ThumbStatus.Created:
					_Created += amount;
					break;
				case ThumbManager.ThumbStatus.Creation_Failed:
					_Creation_Failed += amount;
					break;
				case ThumbManager.ThumbStatus.Refreshed:
					_Refreshed += amount;
					break;
				case ThumbManager.ThumbStatus.Refresh_Failed:
					_Refresh_Failed += amount;
					break;
				case ThumbManager.ThumbStatus.Retrieved:
					_Retrieved += amount;
					break;
				case ThumbManager.ThumbStatus.Waiting:
					_Waiting += amount;
					break;
			}
			NotifyPropertyChanged("Result");
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddFromWaiting(ThumbManager.ThumbStatus status)
		{
			// The nested Add takes the same instance lock again, which the monitor allows, so the
			// decrement and the increment happen under one hold. Example: Waiting 2 and Created 0
			// become Waiting 1 and Created 1.
			_Waiting--;
			Add(status);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Reset()
		{
			_Original = 0;
			_Original_Missing = 0;
			_DB_File = 0;
			_Created = 0;
			_Creation_Failed = 0;
			_Refreshed = 0;
			_Refresh_Failed = 0;
			_Retrieved = 0;
			_Waiting = 0;
			NotifyPropertyChanged("Result");
		}

		public override string ToString()
		{
			string str = "";
			str += "_Original = " + _Original + "\r\n";
			str += "_Original_Missing = " + _Original_Missing + "\r\n";
			str += "_DB_File = " + _DB_File + "\r\n";
			str += "_Created = " + _Created + "\r\n";
			str += "_Creation_Failed = " + _Creation_Failed + "\r\n";
			str += "_Refreshed = " + _Refreshed + "\r\n";
			str += "_Refresh_Failed = " + _Refresh_Failed + "\r\n";
			str += "_Retrieved = " + _Retrieved + "\r\n";
			str += "_Waiting = " + _Waiting + "\r\n";
			str += "Attempted = " + Attempted + "\r\n";
			return str;
		}

		//
		// get-set properties
		//
		public long Original { get { return _Original; } }
		public long Original_Missing { get { return _Original_Missing; } }
		public long DB_File { get { return _DB_File; } }
		public long Created { get { return _Created; } }
		public long Creation_Failed { get { return _Creation_Failed; } }
		public long Refreshed { get { return _Refreshed; } }
		public long Refresh_Failed { get { return _Refresh_Failed; } }
		public long Retrieved { get { return _Retrieved; } }
		public long Waiting { get { return _Waiting; } }
		public long Attempted
		{
			get
			{
				// Waiting is left out, so queued thumbs count only once they settle: 3 Retrieved,
				// 2 Created and 1 Waiting give 5.
				return
					  _Original
					+ _Original_Missing
					+ _DB_File
					+ _Created
					+ _Creation_Failed
					+ _Refreshed
					+ _Refresh_Failed
					+ _Retrieved;
			}
		}
		/// <summary>
		/// Rebuilt from ToString on each read, so it needs no field of its own.
		/// </summary>
		public string Result { get { return ToString(); } }
	}
}
