/*
 * Fades a black overlay image to a given alpha and keeps its text showing a waiting or loading
 * status.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFadePanelController : MonoBehaviour, ILayoutIgnorer
{
    UIPanel panel;
    [SerializeField]
    private Text text;
    Image image;

    public bool ignoreLayout {
        get {
               return true;
        }
    }

    public void Fade(float alpha, float duration, bool disableText = false) {
        // The text shows only while the overlay has some alpha, unless disableText hides it
        // regardless.
        text.enabled = alpha > 0;
        if (disableText)
            text.enabled = false;
        Go.to(image, duration, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, alpha), false));

    }

    void Update() {
        if (text != null) {
            // With fewer than two players in the Photon list a waiting message is shown; otherwise
            // the text shows Globals.loadingStatus.
            if (PhotonNetwork.playerList.Length < 2) {
                if (PhotonNetwork.offlineMode) {
                    text.text = "Please wait ...";
                }
                else {
                    text.text = "Waiting for opponent...";
                }
            }
            else
                text.text = Globals.loadingStatus;
        }
    }

    void Awake() {
        image = GetComponent<Image>();
    }
}
