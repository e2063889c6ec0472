using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is used for displaying various text during the 
/// shortly before game starts.
/// </summary>
public class UIGameStartAnnouncementController : Singleton<UIGameStartAnnouncementController> 
{
    [SerializeField] private Text gameStartText;

    #region Public methods

    public void Show( string text, float startScale, float endScale, float tweenDuration, float duration )
    {
	}


    #endregion


    #region Singleton methods

    private void Awake()
    {
        // Cleared on Awake so no placeholder text shows before an announcement.
        gameStartText.text = string.Empty;
    }

    #endregion
}
