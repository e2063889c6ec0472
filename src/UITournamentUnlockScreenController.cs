/*
 * Runs the tournament-unlock screen. Init fades in from a full fade layer. OnCameraMoveDone plays
 * the title, shows each tablet in turn, then relights them all and fades in a continue label.
 * ContinueClicked fades to full cover and, once that finishes, preloads the UI and pushes the
 * front screen. Coroutine waits set the pacing of the whole sequence.
 */
using UnityEngine;
using System.Collections;

public class UITournamentUnlockScreenController : UIController.ScreenManager.UIScreen
{
    [SerializeField]
    private UITournamentTablet[] tablets;

    [SerializeField]
    private Transform tabletsParent;
    [SerializeField]
    private UISprite fadeLayer;

    [SerializeField]
    private Animator lblAnim;
    [SerializeField]
    private UILabel continueLabel;

    [SerializeField]
    private GameObject blockLayer;

    [SerializeField]
    private UIPanel titlePanel;

    private Color offWhite = new Color(1.00f, 0.98039216f, 0.8666667f);

    [SerializeField]
    private float delayBetweenTablets = 1.5f;

    #region Public Methods

    public override void Init() {
        transform.localScale = Vector3.one * 320f;
        base.Init();
        ToggleFade(true);

        continueLabel.color = offWhite;
        // The label stays invisible until ShowTablets fades it in at the end.
        continueLabel.alpha = 0f;

        Fade(1f, 0f, 1f);

        TitanAudioManager.GetMainMenuAudio().tournamentUnlockFlyBy.Play();
    }

    #endregion

    #region Private Methods

    private void ToggleFade(bool toggle) {
        fadeLayer.enabled = toggle;
    }

    private void FadeIn() {
        ToggleFade(true);
    }

    public void OnCameraMoveDone() {
        StartCoroutine(ShowTablets());        
    }

    void Update() {
        
    }

    void Fade(float from, float to, float duration) {
        // The starting alpha is set before the tween, so any earlier value is overridden.
        fadeLayer.alpha = from;
        Go.to(fadeLayer, duration, new GoTweenConfig().floatProp("alpha", to).setEaseType(GoEaseType.ExpoOut));
    }

    private IEnumerator ShowTablets()
    {
        fadeLayer.alpha = 0f;
        float fadeDur = 1f;
        // The fade layer dims the background to 0.8 alpha behind the tablets.
        Fade(0f, 0.8f, fadeDur);

        yield return new WaitForSeconds(fadeDur*0.5f);

        lblAnim.enabled = true;
        lblAnim.SetTrigger("play");

        TitanAudioManager.GetMainMenuAudio().tournamentUnlockSting.Play();

        yield return new WaitForSeconds(1.8f);
        for (int i = 0; i < tablets.Length; i++)
        {
            // Only the last tablet gets true, so it stays bright while earlier ones dim. With the
            // default 1.5-second spacing, each tablet dims 2.4 seconds after its own Show, about
            // 0.9 seconds after the next one appears.
            if (i == tablets.Length-1) {
                tablets[i].Show(true);
            } else {
                tablets[i].Show(false);
            }
            yield return new WaitForSeconds(delayBetweenTablets);
        }
        yield return new WaitForSeconds(1f);

        // Every tablet is lit again before the continue prompt appears.
        for (int i = 0; i < tablets.Length; i++)
        {
            tablets[i].RevealAgain();
        }
        yield return new WaitForSeconds(0.5f);

        // The block layer is turned off only here, after the tablets are relit, and the continue
        // label then fades in above them.
        blockLayer.SetActive(false);
        continueLabel.depth = 100;
        Go.to(continueLabel, 0.5f, new GoTweenConfig().floatProp("alpha", 1f));

        yield return new WaitForSeconds(0.5f);
    }

    public void ContinueClicked(GameObject btn)
    {
        // Lowering the title panel and pulling the fade layer forward with a higher depth lets the
        // final fade cover everything.
        titlePanel.depth = -1;

        fadeLayer.transform.localPosition += new Vector3(0f, 0f, -600f);
        fadeLayer.depth = 10;

        // Disabling the clicked button's collider stops a second click from starting another fade.
        btn.GetComponent<Collider>().enabled = false;

        float fadeDur = 2f;

        Fade(0.8f, 1f, fadeDur);

        // Waits 0.1 seconds past the 2-second fade, so the screen is fully covered before
        // switching.
        StartCoroutine(WaitAndContinue(fadeDur+0.1f));
    }

    IEnumerator WaitAndContinue(float delay)
    {
        yield return new WaitForSeconds(delay);
        UIController.instance.Preload();
        UIController.instance.screenManager.PushScreen<FrontScreen>(null);
    }

    #endregion

}
