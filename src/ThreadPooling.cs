/*
 * Runs work on the .NET thread pool and hands its progress actions, completion callbacks and
 * exceptions back to Unity's main thread. Workers add these under locks to lists owned by a lazily
 * created singleton component, and its Update runs or rethrows them each frame. For and Foreach
 * split an index range across several workers that claim indices from one shared counter.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

[ExecuteInEditMode]
public class ThreadPooling : MonoBehaviour
{
	public delegate void ProgressDelegate(Action progress);
	class Task
	{
		public Action process;
		public StackTrace stackTrace;
	}

	static ThreadPooling s_instance;

	/// <summary>
	/// Work items queued but not yet finished; For reads it to size its worker count.
	/// </summary>
	static int _numThreads;

	/// <summary>
	/// Update copies this into Tasks and clears it inside the lock, then runs the copy outside it,
	/// so callbacks that queue more actions don't change the list being iterated.
	/// </summary>
	readonly List<Action> LockedTasks = new List<Action>();
	readonly List<Action> Tasks = new List<Action>();

	readonly List<Exception> LockedExceptions = new List<Exception>();
	readonly List<Exception> Exceptions = new List<Exception>();

	public static void QueueUserWorkItem(Action task, Action callback)
	{
		QueueUserWorkItemWithProgress(progress => task.SafeInvoke(), callback);
	}

	public static void QueueUserWorkItemWithProgress(Action<ProgressDelegate> task, Action callback)
	{
		if (s_instance == null)
		{
			GameObject go = new GameObject(typeof(ThreadPooling).Name);
			// DontDestroyOnLoad is only valid in play mode.
			if (Application.isPlaying) DontDestroyOnLoad(go);
			s_instance = go.AddComponent<ThreadPooling>();
		}
		s_instance.RunAsync(task, callback);
	}

	void RunAsync(Action<ProgressDelegate> task, Action callback)
	{
		// The stack trace is captured on the calling thread, so RunAction can attach the caller's
		// stack to a failure.
		Task newTask = new Task
		{
			process = () =>
			{
				try
				{
					task.SafeInvoke(progress =>
					{
						lock (LockedTasks)
						{
							LockedTasks.Add(progress);
						}
					});
					// The callback is queued only if the task returns normally; otherwise the
					// exception is queued instead.
					lock (LockedTasks)
					{
						LockedTasks.Add(callback);
					}
				}
				catch (Exception ex)
				{
					lock (LockedExceptions)
					{
						LockedExceptions.Add(ex);
					}
				}
			},
			stackTrace = new StackTrace(),
		};

		Interlocked.Increment(ref _numThreads);
		ThreadPool.QueueUserWorkItem(RunAction, newTask);
	}

	static void RunAction(object newTask)
	{
		Task task = (Task)newTask;
		try
		{
			task.process();
		}
		catch (Exception ex)
		{
			throw new Exception(ex + "\n" + task.stackTrace);
		}
		finally
		{
			Interlocked.Decrement(ref _numThreads);
		}
	}

	public static void Foreach<T>(IList<T> elements, Action<T, ProgressDelegate> iterate, Action callback)
	{
		Action<int, ProgressDelegate> itr = (i, progress) => iterate(elements[i], progress);
		For(0, elements.Count, itr, callback);
	}

	public static void For(int start, int end, Action<int, ProgressDelegate> iterate, Action callback)
	{
		// For(5,2) gives 2..5, and indices 2,3,4 map to 4,3,2, so a reversed range runs downward.
		int nextIteration = Mathf.Min(start, end);
		int endIteration = Mathf.Max(start, end);
		// With 8 cores and 2 busy items, 8-2-1 = 5 workers, at least 1, capped by endIteration.
		int numThreads = Mathf.Min(Mathf.Clamp(Environment.ProcessorCount - _numThreads - 1, 1, int.MaxValue), endIteration);
		ActionQueue queue = new ActionQueue();
		for (int i = 0; i < numThreads; i++)
		{
			queue.AddAction(action =>
			{
				QueueUserWorkItemWithProgress(progress =>
				{
					int elementIndex;
					// Increment returns the new value, so subtracting 1 lets each worker claim a
					// distinct index.
					while ((elementIndex = Interlocked.Increment(ref nextIteration) - 1) < endIteration)
					{
						iterate(start < end ? elementIndex : start + end - elementIndex - 1, progress);
					}
				}, action);
			});
		}
		queue.RunParallel(callback);
	}

	void Update()
	{
		lock (LockedTasks)
		{
			Tasks.Clear();
			Tasks.AddRange(LockedTasks);
			LockedTasks.Clear();
		}
		foreach (Action task in Tasks)
		{
			task.SafeInvoke();
		}

		lock (LockedExceptions)
		{
			Exceptions.Clear();
			Exceptions.AddRange(LockedExceptions);
			LockedExceptions.Clear();
		}
		// The first throw leaves Update, so later exceptions of the same batch are not thrown.
		foreach (Exception item in Exceptions)
		{
			throw item;
		}
	}

	public static void Destroy()
	{
		if (s_instance != null)
		{
			DestroyImmediate(s_instance.gameObject);
			// Clearing the field lets the next queued call create a new instance.
			s_instance = null;
		}
	}
}
