using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenteTro
{
	/// <summary>
	/// One worker creates thumbs from the wait queue. The other sets finished paths on their
	/// objects. These are foreground threads started by the constructor, so the process keeps
	/// running until StopThreads ends them.
	/// </summary>
	public class ThumbManagerMultiThreaded : ThumbManager
	{
		private Thread waitQThread, doneQThread;
		private volatile bool _shouldStop;
		private SyncEvents _syncEvents = new SyncEvents();

		private string _tempImagePath;

		private Queue<QNode> _thumbWaitQ = new Queue<QNode>();
		private Queue<QNode> _thumbDoneQ = new Queue<QNode>();

		public ThumbManagerMultiThreaded()
		{
			StartThreads();
		}

		//
		// Initial methods
		//
		public void StartThreads()
		{
			// Create the thread  and kick it started
			_shouldStop = false;
			waitQThread = new Thread(new ThreadStart(ProcessThumbWaitQ));
			waitQThread.Priority = ThreadPriority.Normal;
			waitQThread.Start();

			System.Console.WriteLine("main thread: Starting waitQThread...");

			// Wait for the thread to start
			do
			{
				// Do nothing (should stop if the variable is changed)
			} while (waitQThread.IsAlive != true);


			// Create the thread  and kick it started
			doneQThread = new Thread(new ThreadStart(ProcessThumbDoneQ));
			doneQThread.Priority = ThreadPriority.Normal;
			doneQThread.Start();

			System.Console.WriteLine("main thread: Starting doneQThread...");

			// Wait for the thread to start
			do
			{
				// Do nothing (should stop if the variable is changed)
			} while (doneQThread.IsAlive != true);
		}

		/// <summary>
		/// _shouldStop is set before each event. A woken thread then drains its queue, sees the
		/// flag and exits. The wait thread is joined first, so thumbs it finishes reach the done
		/// queue before the done thread is told to stop.
		/// </summary>
		public void StopThreads()
		{
			_shouldStop = true;

			// Set the waitQThread queue event
			_syncEvents.NewThumbWaitEvent.Set();
			// Wait for the waitQThread to stop
			waitQThread.Join();

			// Set the doneQThread queue event
			_syncEvents.NewThumbDoneEvent.Set();
			// Wait for the doneQThread to stop
			doneQThread.Join();
		}

		//
		// Public methods
		//
		public void UpdateThumb(Collection<QNode> QNodeList, bool getOriginal)
		{
			foreach (QNode node in QNodeList)
			{
				// GetExistingThumb has already counted Waiting. The worker takes that count back
				// once the thumb is made.
				node._path = GetExistingThumb(node._path, getOriginal, out node._status);
				// These statuses already have a usable path, so they skip the queues.
				// Original_Missing sets no path at all.
				if (node._status == ThumbStatus.Original || node._status == ThumbManager.ThumbStatus.DB_File || node._status == ThumbManager.ThumbStatus.Retrieved)
				{
					// it's a quicker operation to set the path directly.
					node._obj.Path = node._path;
				}
				if (node._status == ThumbStatus.Waiting)
				{
					lock (_thumbWaitQ)
					{
						_thumbWaitQ.Enqueue(node);
					}
				}
			}
			// The event is auto-reset, so one Set wakes the worker once. It then drains everything
			// queued.
			lock (_thumbWaitQ)
			{
				if (_thumbWaitQ.Count > 0)
					_syncEvents.NewThumbWaitEvent.Set();
			}
		}

		/// <summary>
		/// Single-node form of the method above, with the same rules.
		/// </summary>
		public void UpdateThumb(QNode node, bool getOriginal)
		{
			node._path = GetExistingThumb(node._path, getOriginal, out node._status);
			if (node._status == ThumbStatus.Original || node._status == ThumbManager.ThumbStatus.DB_File || node._status == ThumbManager.ThumbStatus.Retrieved)
			{
				// it's a quicker operation to set the path directly.
				node._obj.Path = node._path;
			}
			if (node._status == ThumbStatus.Waiting)
			{
				lock (_thumbWaitQ)
				{
					_thumbWaitQ.Enqueue(node);
				}
			}
			lock (_thumbWaitQ)
			{
				if (_thumbWaitQ.Count > 0)
					_syncEvents.NewThumbWaitEvent.Set();
			}
		}

		/// <summary>
		/// The wait-queue lock is taken before the done-queue lock. Any code taking both must keep
		/// that order.
		/// </summary>
		public void ClearQ()
		{
			lock (_thumbWaitQ)
			{
				lock (_thumbDoneQ)
					_thumbDoneQ.Clear();
				_thumbWaitQ.Clear();
			}
		}

		//
		// Thread start methods
		//
		private void ProcessThumbWaitQ()
		{
			while (!_shouldStop)
			{

				// Wait for someone to tell us there's something to process
				_syncEvents.NewThumbWaitEvent.WaitOne();

				while (_thumbWaitQ.Count > 0)
				{
					QNode thisNode;
					lock (_thumbWaitQ)
					{
						// ClearQ may have emptied the queue since the check above.
						if (_thumbWaitQ.Count == 0)
							break;
						thisNode = _thumbWaitQ.Dequeue();
					}

					// CreateThumb runs outside the lock, so callers can keep enqueueing while a
					// thumb is written.
					thisNode._path = CreateThumb(thisNode._path, out thisNode._status);

					// Failed nodes are not passed on, and their object keeps its previous path.
					if (thisNode._status == ThumbManager.ThumbStatus.Created || thisNode._status == ThumbManager.ThumbStatus.Refreshed)
					{
						lock (_thumbDoneQ)
							_thumbDoneQ.Enqueue(thisNode);

						// Send the event that tells the Done-thread that thumbs are ready in the _thumbDoneQ
						_syncEvents.NewThumbDoneEvent.Set();
					}

					// CreateThumb has counted the final status, so only Waiting is taken back.
					_Counter1.Add(ThumbManager.ThumbStatus.Waiting, -1);
					_Counter2.Add(ThumbManager.ThumbStatus.Waiting, -1);
				}
			}
		}

		private void ProcessThumbDoneQ()
		{
			while (!_shouldStop)
			{
				// Wait for someone to tell us there's something to process
				_syncEvents.NewThumbDoneEvent.WaitOne();

				while (_thumbDoneQ.Count > 0)
				{
					QNode thisNode;
					lock (_thumbDoneQ)
					{
						if (_thumbDoneQ.Count == 0)
							break;
						thisNode = _thumbDoneQ.Dequeue();
					}

					// Path is set on this worker thread, not on the thread that queued the node.
					thisNode._obj.Path = thisNode._path;
				}
			}
		}

		//
		// Private class SyncEvents
		//
		private class SyncEvents
		{
			private EventWaitHandle _newThumbWaitEvent;
			private EventWaitHandle _newThumbDoneEvent;
			private EventWaitHandle _exitThreadEvent;
			private WaitHandle[] _eventArray;

			public SyncEvents()
			{
				_newThumbWaitEvent = new AutoResetEvent(false);
				_newThumbDoneEvent = new AutoResetEvent(false);
				_exitThreadEvent = new ManualResetEvent(false);

				_eventArray = new WaitHandle[3];
				_eventArray[0] = _newThumbWaitEvent;
				_eventArray[1] = _newThumbDoneEvent;
				_eventArray[2] = _exitThreadEvent;
			}

			public EventWaitHandle ExitThreadEvent
			{
				get { return _exitThreadEvent; }
			}

			public EventWaitHandle NewThumbWaitEvent
			{
				get { return _newThumbWaitEvent; }
			}

			public EventWaitHandle NewThumbDoneEvent
			{
				get { return _newThumbDoneEvent; }
			}

			public WaitHandle[] EventArray
			{
				get { return _eventArray; }
			}
		}

		//
		// A node that contains thumbnail path and IO object
		//
		public class QNode
		{
			/// <summary>
			/// This holds the source path when queued, and the thumb path once the thumb is
			/// created.
			/// </summary>
			public string _path;
			public ICanSetPathProperty _obj;
			public ThumbStatus _status;

			public QNode(string path, ICanSetPathProperty obj, ThumbStatus status)
			{
				_path = path;
				_obj = obj;
				_status = status;
			}
		}

		//
		// Other methods
		//

		public string TempImagePath
		{
			get { return _tempImagePath; }
		}
		public string TempImagePath_default
		{
			get { return new FileInfo(_DBPath + @"\empty1.jpg").FullName; }
		}
		public string TempImagePath_user
		{
			get { return new FileInfo(_DBPath + @"\empty2.jpg").FullName; }
		}

		public void CheckEmptyThumb()
		{
			CheckEmptyThumb(false);
		}

		/// <summary>
		/// _tempImagePath is chosen before the default file is made, so it may name the file
		/// created just below. The user file is never written here.
		/// </summary>
		public void CheckEmptyThumb(bool overwrite)
		{
			// User version takes precedence.
			// Does not overwrite existing user version unless overwrite == true.
			if (new FileInfo(TempImagePath_user).Exists)
			{
				_tempImagePath = TempImagePath_user;
			}
			else
			{
				_tempImagePath = TempImagePath_default;
			}

			if (!new FileInfo(TempImagePath_default).Exists || overwrite)
				CreateEmptyThumb(TempImagePath_default);
		}
	}
}
