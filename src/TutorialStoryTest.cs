/*
 * Starts the tutorial story at index 0 when this object starts.
 */
using UnityEngine;

public class TutorialStoryTest : MonoBehaviour {
	private void Start () {
        Singleton<UITutorialStoryManager>.instance.InitTutorialStory(0);
    }
}
