/*
 * Loads the "Load" scene on Awake whenever InterfaceStaticData is not ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToLobbyOnAwake : MonoBehaviour {
    private void Awake() {
        if (!InterfaceStaticData.isReady) {
            SceneManager.LoadScene("Load");
        }
    }
}
