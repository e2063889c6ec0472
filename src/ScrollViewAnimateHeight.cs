/*
 * Opens and closes a scroll view item by tweening its UIWidget height between zero and the height
 * it had at Awake. At the same time it tweens the positions of the other active containers so the
 * list stays joined up. AnimateResize drives the animated toggle, and ResizeInstantly snaps the
 * widget to the state object's flag without tweens. Initialize must supply the ScrollView before
 * AnimateResize runs. Content children are shown or hidden through FadeContent, and the animating
 * flag blocks overlapping toggles while the state object's screen-block action is held true.
 */
using System.Collections.Generic;
using Seltalio.Common;
using Seltalio.Common.UI;
using UnityEngine;

/// It expands the scrollview item from its top to bottom.
[RequireComponent(typeof(UIWidget))]
public class ScrollViewAnimateHeight : MonoBehaviour
{
	/// <summary>
	/// State carried for one data item: its expanded flag, a screen-block action called with true
	/// when an animation starts and false when it ends, and the data index used to find its
	/// container.
	/// </summary>
	public interface IScrollAnimateable
	{
		bool Expanded { get; set; }
		System.Action<bool> blockScreenAction { get; set; }
		int Index { get; set; }
	}

	#region Variables
	[SerializeField]
	private float tweenDuration;

	[SerializeField]
	private UITweener.Method tweenMethod;

	[SerializeField]
	private float tweenFadeDuration;

	private UIWidget widget;
	/// <summary>
	/// Full open height, read from the widget's authored height in Awake before the widget is
	/// collapsed to zero.
	/// </summary>
	private int maxHeight;

	private bool expanded = false;

	private ScrollView scrollView;

	/// <summary>
	/// Containers whose positions are being tweened: usually the item and those after it, but all
	/// active containers in one expand case.
	/// </summary>
	private List<Container> tempContainers;

	/// <summary>
	/// Makes AnimateResize return early until a finishing handler clears it.
	/// </summary>
	private bool animating = false;

	#endregion


	#region Methods

	/// <summary>
	/// Every item starts collapsed with its content hidden; even the zero-duration fade goes
	/// through the Delay runner.
	/// </summary>
	private void Awake()
	{
		widget = GetComponent<UIWidget>();
		maxHeight = widget.height;
		widget.height = 0;
		expanded = false;
		FadeContent(0, false);
	}

	public void Initialize(ScrollView scrollView)
	{
		this.scrollView = scrollView;
	}

	/// Expands or resized the content to its previous state.
	public bool ResizeInstantly(IScrollAnimateable stateObject)
	{
		// Clears the animation guard and snaps height and content only when the cached flag
		// differs from the state object's; both paths return false.
		animating = false;
		if (expanded != stateObject.Expanded)
		{
			if (stateObject.Expanded)
			{
				widget.height = maxHeight;
				FadeContent(0, true);
			}
			else
			{
				widget.height = 0;
				FadeContent(0, false);
			}
			expanded = stateObject.Expanded;
			return false;
		}
		return false;
	}
	/// Expands or resized subsequent containers.
	public void AnimateResize(IScrollAnimateable stateObject, System.Action callback = null)
	{
		if (animating)
			return;
		animating = true;

		// Each finishing path releases the block, so the screen stays blocked until the last tween
		// or fade completes.
		stateObject.blockScreenAction.SafeInvoke(true);

		if (stateObject.Expanded)
		{

			// Collapsing: the flags are cleared at once, but the height is set to zero only after
			// the content has faded out.
			stateObject.Expanded = expanded = false;
			FadeContent(tweenFadeDuration, false, () =>
			{
				widget.height = 0;
				Container source = scrollView.GetActiveContainers().Find(x => x.dataIndex == stateObject.Index);

				if(source != null)
				{
					// Reselects the item at its current offset from the panel position so the
					// scroll view lays containers out around the collapsed height.
					scrollView.SetSelection(source.dataIndex, ContainerPivot.BottomRight, source.top - scrollView.rootPanelTransform.localPosition.y);
				}

				// The container is looked up again after SetSelection, and the component animated
				// next comes from that container's model, which need not be this instance.
				source = scrollView.GetActiveContainers().Find(x => x.dataIndex == stateObject.Index);

				ScrollViewAnimateHeight newItem = source != null ? source.model.GetComponentInChildren<ScrollViewAnimateHeight>() : null;

				if (newItem != null)
				{
					newItem.animating = true;
					newItem.tempContainers = getSubsequentItems(scrollView.GetActiveContainers(), stateObject.Index);
					// The found item is set back to full height and then tweened to zero, which
					// gives the visible collapse.
					newItem.widget.height = newItem.maxHeight;
					TweenHeight tweenscale = TweenHeight.Begin(newItem.widget, tweenDuration, 0);
					tweenscale.method = tweenMethod;
					EventDelegate evdel = null;
					evdel = new EventDelegate(() =>
					                          {
						newItem.animating = false;
						callback.SafeInvoke();
						stateObject.blockScreenAction.SafeInvoke(false);
						tweenscale.RemoveOnFinished(evdel);
					});
					tweenscale.AddOnFinished(evdel);

					for (int i = 1; i < newItem.tempContainers.Count; i++)
					{
						// Each later container is first dropped by the full height and then
						// tweened back up, so it slides up as the item shrinks; index 0 is the
						// item itself and is skipped.
						newItem.tempContainers[i].modelTransform.localPosition -= new Vector3(0, newItem.maxHeight, 0);
						TweenPosition tweenpos = TweenPosition.Begin(newItem.tempContainers[i].model, tweenDuration, newItem.tempContainers[i].modelTransform.localPosition + new Vector3(0, maxHeight, 0));
						tweenpos.method = tweenMethod;
					}

					NGUITools.ImmediatelyCreateDrawCalls(scrollView.rootPanel.gameObject);
				}
				else
				{
					animating = false;
					callback.SafeInvoke();
					stateObject.blockScreenAction.SafeInvoke(false);
				}

			});
		}
		else
		{
			TweenPosition tweenpos = null;
			tempContainers = getSubsequentItems(scrollView.GetActiveContainers(), stateObject.Index);
			// Offset of the item's top from the panel position; a negative value takes the first
			// expand branch. The item must be among the active containers, because element 0 is
			// read directly.
			float target = tempContainers[0].top - scrollView.rootPanelTransform.localPosition.y;
			float dif = target;

			if (dif < 0)
			{
				// The item moves by dif while later items move by dif minus the full height, so
				// they end up below it as it grows. Example: dif -30 and maxHeight 200 move the
				// item -30 and the others -230.
				tweenpos = TweenPosition.Begin(tempContainers[0].model, tweenDuration, tempContainers[0].modelTransform.localPosition + new Vector3(0, dif, 0));
				tweenpos.method = tweenMethod;

				TweenHeight tweenHeight = TweenHeight.Begin(widget, tweenDuration, maxHeight);
				tweenHeight.method = tweenMethod;
				for (int i = 1; i < tempContainers.Count; i++)
				{

					tweenpos = TweenPosition.Begin(tempContainers[i].model, tweenDuration, tempContainers[i].modelTransform.localPosition + new Vector3(0, dif - maxHeight, 0));
					tweenpos.method = tweenMethod;
				}

				// On animation finish.
				EventDelegate evdel = null;
				evdel = new EventDelegate(() =>
				{
					animating = false;
					stateObject.Expanded = expanded = true;
					scrollView.SetSelection(tempContainers[0].dataIndex, ContainerPivot.Top);
					callback.SafeInvoke();
					stateObject.blockScreenAction.SafeInvoke(false);

					// Content is faded in on the component found on the container with this data
					// index after the reselection.
					Container c = scrollView.GetActiveContainers().Find(x => x.dataIndex == stateObject.Index);

					c.model.GetComponentInChildren<ScrollViewAnimateHeight>().FadeContent(tweenFadeDuration, true);

					tweenpos.RemoveOnFinished(evdel);
				});
				// The finish handler is attached to the last position tween started, which is the
				// item's own tween when it has no later containers.
				tweenpos.AddOnFinished(evdel);
			}
			else
			{
				tempContainers = scrollView.GetActiveContainers();
				// This index is into all active containers, not the subsequent list, so containers
				// above the item can be moved too.
				int targetFromPane = tempContainers.FindIndex(x => x.dataIndex == stateObject.Index);

				float targetBottom = tempContainers[targetFromPane].bottom + maxHeight;

				float baseBottom = scrollView.rootPanelTransform.localPosition.y + scrollView.rootPanel.baseClipRegion.w;

				// A positive newDif is how far the opened item would extend past the bottom of the
				// clip region.
				float newDif = targetBottom - baseBottom;

				if (newDif > 0)
				{
					TweenHeight tweenHeight = TweenHeight.Begin(widget, tweenDuration, maxHeight);
					tweenHeight.tweenGroup = 1;
					tweenHeight.method = tweenMethod;

					for (int g = targetFromPane + 1; g < tempContainers.Count; g++)
					{
						// Later containers move down by maxHeight minus the overflow while the
						// item and those above move up by the overflow, keeping a gap of
						// maxHeight. Example: maxHeight 200 and newDif 50 drop later items 150 and
						// raise earlier ones 50.
						tweenpos = TweenPosition.Begin(tempContainers[g].model, tweenDuration, tempContainers[g].modelTransform.localPosition - new Vector3(0, maxHeight - newDif, 0));
						tweenpos.method = tweenMethod;
					}
					for (int t = 0; t <= targetFromPane; t++)
					{
						tweenpos = TweenPosition.Begin(tempContainers[t].model, tweenDuration, tempContainers[t].modelTransform.localPosition + new Vector3(0, newDif, 0));
						tweenpos.method = tweenMethod;
					}

					// On animation finish.
					EventDelegate evdel = null;
					evdel = new EventDelegate(() =>
					                          {

						animating = false;
						stateObject.Expanded = expanded = true;

						// Reselects with an offset of the clip height minus the item's height and
						// the opened height.
						scrollView.SetSelection(tempContainers[targetFromPane].dataIndex,
						                        ContainerPivot.None,
						                        scrollView.rootPanel.baseClipRegion.w - (tempContainers[targetFromPane].height + maxHeight));
						Container c = scrollView.GetActiveContainers().Find(x => x.dataIndex == stateObject.Index);

						c.model.GetComponentInChildren<ScrollViewAnimateHeight>().FadeContent(tweenFadeDuration, true);
						callback.SafeInvoke();

						stateObject.blockScreenAction.SafeInvoke(false);
						tweenpos.RemoveOnFinished(evdel);
					});
					tweenpos.AddOnFinished(evdel);
				}
				else
				{
					// The item fits: later containers are pushed down by the full height, and the
					// finish handler is attached to the height tween.
					tempContainers = getSubsequentItems(scrollView.GetActiveContainers(), stateObject.Index);
					TweenHeight tweenscale = TweenHeight.Begin(widget, tweenDuration, maxHeight);
					tweenscale.method = tweenMethod;
					for (int i = 1; i < tempContainers.Count; i++)
					{
						tweenpos = TweenPosition.Begin(tempContainers[i].model, tweenDuration, tempContainers[i].modelTransform.localPosition - new Vector3(0, maxHeight, 0));
						tweenpos.method = tweenMethod;
					}

					// On animation finish.
					EventDelegate evdel = null;
					evdel = new EventDelegate(() =>
					{
						animating = false;
						stateObject.Expanded = expanded = true;
						// Keeps the item at the same offset from the panel position that it had
						// before expanding.
						scrollView.SetSelection(tempContainers[0].dataIndex,
						                        ContainerPivot.None,
						                        tempContainers[0].top - scrollView.rootPanelTransform.localPosition.y);

						Container c = scrollView.GetActiveContainers().Find(x => x.dataIndex == stateObject.Index);

						c.model.GetComponentInChildren<ScrollViewAnimateHeight>().FadeContent(tweenFadeDuration, true);
						callback.SafeInvoke();

						stateObject.blockScreenAction.SafeInvoke(false);
						tweenscale.RemoveOnFinished(evdel);
					});
					tweenscale.AddOnFinished(evdel);
				}
			}
		}
	}

	/// <summary>
	/// Copies the containers from the first one whose dataIndex matches through the end of the
	/// list. Example: dataIndexes 3,4,5,6 with index 5 give 5,6; no match gives an empty list.
	/// </summary>
	private static List<Container> getSubsequentItems(List<Container> containers, int index)
	{
		for (int i = 0; i < containers.Count; i++)
		{
			if (containers[i].dataIndex == index)
			{
				List<Container> subSequentContainers = new List<Container>(containers.Count - i);
				for (int p = i; p < containers.Count; p++)
				{
					subSequentContainers.Add(containers[p]);
				}

				return subSequentContainers;
			}
		}

		return new List<Container>(0);
	}

	/// <summary>
	/// True activates all children at scale one and fades widget alpha from 0 to 1 over the
	/// duration. False fades alpha from 1 to 0, then deactivates the children and scales them to
	/// zero. The callback runs when the fade ends.
	/// </summary>
	private void FadeContent(float duration, bool fadeout, System.Action callback = null)
	{
		if (fadeout)
		{
			// Enable content
			foreach (Transform child in widget.cachedTransform)
			{
				child.localScale = Vector3.one;
				child.gameObject.SetActive(true);
			}
			widget.alpha = 0;
			// -- Fade anims.
			CoroutineUtil._coroutineRunner.Delay(duration,
			                                     delegate () {
				callback.SafeInvoke();
				widget.alpha = 1;
			},
			                                     delegate(float factor) {
				widget.alpha = Mathf.Lerp(0, 1, factor);
			});
			// -- End Fade anims.
		}
		else
		{
			// Fade anims.
			CoroutineUtil._coroutineRunner.Delay(duration, delegate() {
				foreach (Transform child in widget.cachedTransform)
				{
					child.gameObject.SetActive(false);
					child.localScale = Vector3.zero;

				}
				callback.SafeInvoke();
			},
			                                     delegate(float factor) {
				widget.alpha = Mathf.Lerp(1, 0, factor);
			});
			// -- End fade anims.
		}
	}
	#endregion
}
