/*
 * Runs a list of loading steps one after another while animating a progress value from 0 to 1.
 * Each step's share of the bar is its estimatedUnits divided by the total, and its animation takes
 * that share of fullduration. A step's own work and its animation are queued together, and the
 * next step begins only when RunParallel's completion callback fires. Load enables the component
 * for the whole run; when all steps end it clears them, calls the finish callback and disables the
 * component again.
 */
using System;
using System.Collections.Generic;
using Seltalio.Common;
using UnityEngine;

public class ProgressLoader : MonoBehaviour
{
    /// <summary>
    /// Total length of the progress animation passed to Delay, split across steps by estimated
    /// units.
    /// </summary>
    public float fullduration = 3.0f;

    private struct LoadAction
    {
        public Action<Action, Action<string>> action;
        public int estimatedUnits;
        public string step;
    }

    readonly List<LoadAction> LoadActions = new List<LoadAction>();

    /// <summary>
    /// Wraps a synchronous action: it runs and the step finishes straight away. The message
    /// callback is ignored, and a null action simply finishes.
    /// </summary>
    public void AddLoadAction(int estimatedUnits, Action loadAction, string step = "")
    {
        LoadActions.Add(new LoadAction
        {
            estimatedUnits = estimatedUnits,
            action = (finishAction, printIntermediate) =>
            {
                if (loadAction != null)
                {
                    loadAction();
                }
                finishAction();
            },
            step = step
        });
    }

    /// <summary>
    /// Asynchronous form: the action gets a finish callback it must call for loading to continue,
    /// plus a callback for step messages.
    /// </summary>
    public void AddLoadAction(int estimatedUnits, Action<Action, Action<string>> loadAction, string step = "")
    {
        LoadActions.Add(new LoadAction
        {
            estimatedUnits = estimatedUnits,
            action = loadAction,
            step = step
        });
    }

    public void Load(Action finishAction = null, Action<float> progressAction = null, Action<string> intermediateMessages = null)
    {
        enabled = true;
        ExecuteLoadActions(LoadActions, () =>
        {
            ClearLoaderActions();
            if (finishAction != null)
            {
                finishAction();
            }
            enabled = false;
        }, progressAction, intermediateMessages);
    }

    private void ExecuteLoadActions(List<LoadAction> loadActions, Action loaded, Action<float> progressAction, Action<string> intermediateMessages)
    {
        int index = 0;
        // Sum of all units; with steps of 1 and 3 units the total is 4.
        var _loadTimeSum = 0;
        foreach (var action in loadActions)
        {
            _loadTimeSum += action.estimatedUnits;
        }
        float progress = 0.0f;
        if (progressAction != null)
            progressAction(progress);
        Action recursiveAction = null;
        recursiveAction = () =>
        {
            // index advances only in the completion callback, so each step starts after the
            // previous one has finished.
            if (loadActions.Count > index)
            {
                var loadAction = loadActions[index];
                intermediateMessages.SafeInvoke(loadAction.step);
                // A null action ends loading here: loaded runs and any later steps are skipped.
                if (loadAction.action != null)
                {
                    var actionQueue = new ActionQueue();
                    actionQueue.AddAction(continueCallback =>
                    {
                        var currentProgress = progress;
                        // With units 1 and 3 out of 4 and fullduration 3.0, the first step
                        // animates 0 to 0.25 over 0.75 and the second 0.25 to 1.0 over 2.25. If
                        // the total is 0, this is 0/0 and gives NaN.
                        float units = loadAction.estimatedUnits * 1.0f / _loadTimeSum;
                        float unitTime = units * fullduration;

                        if (progressAction != null)
                        {
                            this.Delay(unitTime, continueCallback, f =>
                            {
                                // Interpolates from the step's starting value, captured in
                                // currentProgress, so each step continues where the last left off;
                                // Mathf.Lerp clamps f to 0..1.
                                progress = Mathf.Lerp(currentProgress, currentProgress + units, f);
                                progressAction(progress);
                            }, false);
                        }
                        else
                        {
                            // Without a progress listener there is nothing to animate, so this
                            // side finishes at once and the load action alone sets the pace.
                            continueCallback();
                        }
                    });
                    actionQueue.AddAction(continueCallback =>
                    {
                        loadAction.action(continueCallback, intermediateMessages);
                    });
                    actionQueue.RunParallel(() =>
                    {
                        index++;
                        recursiveAction();
                    });
                }
                else
                {
                    ExtensionMethods.LogError("Loader finished early because of no callback");
                    if (loaded != null)
                    {
                        loaded();
                    }
                }
            }
            else if (loaded != null)
            {
                loaded();
            }
        };
        recursiveAction();
    }

    public void ClearLoaderActions()
    {
        // Load calls this on completion, so actions must be added again before another Load.
        LoadActions.Clear();
    }
}
