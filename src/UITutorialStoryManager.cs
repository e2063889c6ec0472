/*
 * Creates and removes the tutorial story prefab. isDone reports false until a story exists and has
 * finished.
 */
using System;
using UnityEngine;

public class UITutorialStoryManager : Singleton<UITutorialStoryManager>
{
	private UITutorialStoryController tutorialStoryController;

	public bool isDone
	{
		get
		{
			return this.tutorialStoryController != null && this.tutorialStoryController.isDone;
		}
	}

	public void InitTutorialStory(int tutorialMatchID)
	{
		// Only tutorial match 0 has a story; any other ID leaves the field unchanged.
		if (tutorialMatchID != 0)
		{
			return;
		}
		UITutorialStoryController original = Resources.Load<UITutorialStoryController>("Core/Tutorial Stories/Tutorial Story 00");
		// Creating the instance triggers its Start, which begins the story automatically.
		this.tutorialStoryController = UnityEngine.Object.Instantiate<UITutorialStoryController>(original);
	}

	public void CloseTutorialStory()
	{
		if (this.tutorialStoryController != null)
		{
			UnityEngine.Object.Destroy(this.tutorialStoryController.gameObject);
		}
	}
}
