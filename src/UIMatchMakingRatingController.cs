/*
 * Shows a player's matchmaking rating, starting out shifted by an offset and sliding back to its
 * layout position when animated in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMatchMakingRatingController : MonoBehaviour {

    [SerializeField]
    private Vector3 offset;

    [SerializeField]
    private Text textMatchMakingRating;

    private Vector3 defaultPosition;

    public void Init(PlayerGameSettings settings) {
        if (settings.isAI) {
            textMatchMakingRating.text = settings.aiMatchmakingRating.ToString();
        }
        else {
            // The rating is truncated to an int, so 1523.9 displays as 1523.
            textMatchMakingRating.text = ((int)settings.matchmakingRating).ToString();
        }
    }

    public void AnimateIn() {
        // In the tutorial the label stays at its offset position.
        if (!Singleton<CoreGameTutorialController>.instance.isTutorial) {
            Go.to(transform, 0.3f, new GoTweenConfig().localPosition(defaultPosition).setDelay(0.8f));
        }
    }

    #region Unity Lifecycle

    void Awake() {
        defaultPosition = transform.localPosition;
        transform.localPosition += offset;
    }

    #endregion
}
