using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityUtility
{
	/// <summary>
	/// Allows executing actions on the Unity main thread
	/// </summary>
	public class UnityThread : SingletonMonoBehaviour<UnityThread>
	{
		/// <summary>
		/// The queues are created in Awake, so enqueuing before the instance has awoken locks on
		/// null and throws.
		/// </summary>
		static Queue<Action> lowPriorityActions;
		static Queue<Action> highPriorityActions;

		void Awake()
		{
			lowPriorityActions = new Queue<Action>();
			highPriorityActions = new Queue<Action>();
			// Kept across scene loads so that queued work survives a scene change.
			DontDestroyOnLoad(this);
		}

		void Update()
		{
			bool updatedWithHighPriority = false;
			// The lock is held while actions run, so other threads that enqueue block until the
			// drain ends. Actions queued by a running action on this thread also run this frame.
			lock(highPriorityActions)
			{
				while(highPriorityActions.Count > 0)
				{
					updatedWithHighPriority = true;
					var action = highPriorityActions.Dequeue();
					action();
				}
			}

			// Low-priority work only runs in frames where no high-priority action ran.
			if(updatedWithHighPriority) return;

			lock(lowPriorityActions)
			{
				// At most one low-priority action runs per frame.
				if(lowPriorityActions.Count <= 0) return;
				
				var action = lowPriorityActions.Dequeue();
				action();
			}
		}

        public static void Initialize()
        {
            FindOrCreateInstance();
        }

        /// <summary>
        /// Executes the given <see cref="action">Action</see> on the next update tick
        /// If multiple actions have been queued via this method in between update Ticks, they are executed in that frame
        /// If lower priority actions are also queued via this method in the same period, they are executed when the 
        /// high priority queue is empty. This method is still considered Thread-safe.
        /// </summary>
        /// <param name="action">Action to execute on main thread</param>
		public static void ExecuteNextUpdate(Action action)
		{
			lock(highPriorityActions)
			{
				highPriorityActions.Enqueue(action);
			}
		}

        /// <summary>
        /// Executes the given <see cref="action">Action</see> on a update tick when there is nothing else in this queue
        /// If multiple actions have been queued via this method in between update Ticks, one is executed in that frame
        /// Even if higher priority actions are queued inbetween, the action will still be executed
        /// Actions queued with this method are however executed when the <see cref="ExecuteNextUpdate">higher priority queue</see> is empty
        /// This method is considered Thread-safe.
        /// </summary>
        /// <param name="action">Action to execute on main thread</param>
		public static void ExecuteLowPriority(Action action)
		{
			lock(lowPriorityActions)
			{
				lowPriorityActions.Enqueue(action);
			}
		}
	}
}
