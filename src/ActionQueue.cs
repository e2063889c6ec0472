/*
 * Holds callback-style actions and runs them either one after another or all at once with one
 * completion callback. Each action takes a continuation that it must call when it is done. A
 * shared _running flag stops a second run from starting while one is active, and Clear resets it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ActionQueue
{
	LinkedList<Action<Action>> actionQueue = new LinkedList<Action<Action>>();
	
	public ActionQueue()
	{
        
	}
	
	public void AddAction(Action<Action> action) {
		actionQueue.AddLast(action);
	}

    public void AddAllActionsFromQueue(ActionQueue queue)
    {
        foreach(var q in queue.actionQueue)
        {
            AddAction(q);
        }
    }

    public void Clear()
    {
        actionQueue.Clear();
        _running = false;
    }

    public int Count { get { return actionQueue.Count; } }
	
	public void AddAndRunSequentially(Action<Action> action) {
		AddAction(action);
		RunSequentially();
	}
	
	bool _running = false;
	
	/// <summary>
	/// While a run is active, further calls do nothing and their callback is never called. Actions
	/// appended during a run are still picked up, because each step reads the current head of the
	/// list.
	/// </summary>
	public void RunSequentially(Action callback = null) {
		if(!_running)
		{
			_running = true;
			
			LinkedListNode<Action<Action>> element = null;
			System.Action recursiveAction = null;
				
			recursiveAction = () => {
				element = actionQueue.First;
				if(element != null) {
					Action<Action> action = element.Value;
					actionQueue.RemoveFirst();
					
					action.SafeInvoke(recursiveAction);
				} else {
					_running = false;
					callback.SafeInvoke();
				}
			};
				
			recursiveAction();
		}
	}
	
	public void RunParallel(Action callback = null) {
		if(!_running)
		{
			_running = true;
			
			var size = actionQueue.Count;
			if(size > 0)
			{
				var index = 0;
				var internalCallback = new Action(() => {
					++index;

					if(index >= size) {
						_running = false;
						callback.SafeInvoke();
					}
				});
				
				// The copy keeps the loop valid if an action changes the queue. With size 3, the
				// third continuation call raises index to 3 and fires the callback.
				foreach(var action in new List<Action<Action>>(actionQueue)) {
					action.SafeInvoke(internalCallback);
				}
				
				actionQueue.Clear();
			}
			else
			{
				_running = false;
				callback.SafeInvoke();
			}
		}	 
	 }
}
