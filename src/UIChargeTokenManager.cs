/*
 * Builds a ring of charge tokens for one special-orb type and plays the animations that move
 * charges between the ring and a stash counter. Init must run first: it stores the orb type,
 * creates one token for each charge the player can hold, and refreshes the stash count. AnimateIn
 * can run a coroutine that lights tokens one at a time while the stash number drops. AnimateOut
 * runs one that turns lit tokens off from the top down while the stash number climbs back. Both
 * coroutines step SetNumberOfChargeTokens and CoUpdateChargeStashCount together, so the lit tokens
 * and the stash number change in step.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// UI element that creates and manages Mana Potion and Titan Power charge tokens.
/// </summary>
public class UIChargeTokenManager : MonoBehaviour
{
    [SerializeField]
    private UIChargeTokenController chargeTokenPrefab;
    [SerializeField]
    private UIChargeStashController chargeTokenStash;

    /// <summary>
    /// One entry per token, sized from the player's maximum for the orb type. It is null until
    /// CreateChargeTokens runs, so every method that reads it needs Init first.
    /// </summary>
    private UIChargeTokenController[] chargeTokens;

    /// <summary>
    /// Set by Init. It picks which settings, stats and sounds every later method uses.
    /// </summary>
    private UISpecialOrbController.SpecialOrbType orbType;

    /// <summary>
    /// Set by AnimateIn whether or not its animation runs. AnimateOut does nothing while this is
    /// false.
    /// </summary>
    private bool isAnimatedIn;

    /// <summary>
    /// Distance, in anchored UI units from this object's centre, at which each token is placed.
    /// </summary>
    private float placementRadius = 77;

    /// <summary>
    /// Passed to a token's Toggle. SetNumberOfChargeTokens gives a value other than None only to
    /// the token at index count - 1.
    /// </summary>
    public enum ChargeTokenAnimationType
    {
        None,
        AnimateIn,
        AnimateOut
    }

    #region Public Methods

    public void Init(UISpecialOrbController.SpecialOrbType orbType)
    {
        this.orbType = orbType;

        CreateChargeTokens();
        // Called with no modifier and no delay, so after one yield the stash shows the count from
        // the player's settings.
        StartCoroutine(CoUpdateChargeStashCount());
    }

    public void AnimateIn(bool showChargeAnimation)
    {
        if (showChargeAnimation)
        {
            // When the flag is false no token animates, but isAnimatedIn is still set so a later
            // AnimateOut will run.
            StartCoroutine(CoAnimateInChargeTokens());
        }
        isAnimatedIn = true;
    }

    public void AnimateOut()
    {
        if (!isAnimatedIn)
            return;

        for (int i = 0; i < chargeTokens.Length; i++)
        {
            // Turns on every token object before the out animation. Whether each one shows as lit
            // is then set by the Toggle calls in SetNumberOfChargeTokens.
            chargeTokens[i].gameObject.SetActive(true);
        }

        StartCoroutine(CoAnimateOutChargeTokens());
    }

    /// <summary>
    /// Sets the number of charge tokens that should be active. This is called
    /// when getting the game state to populate the correct number of active
    /// tokens.
    /// </summary>
    /// <param name="count">The number of charge tokens that should be on.</param>
    public void SetNumberOfChargeTokens(int count, ChargeTokenAnimationType chargeTokenAnimation = ChargeTokenAnimationType.None)
    {
        // For each index i, a count of -1 hides all tokens. Any other count activates all token
        // objects and turns token i on when i < count. For example, count 2 with AnimateIn on five
        // tokens lights indices 0 and 1, animates only index 1, and leaves 2 to 4 off.
        for (int i = 0; i < chargeTokens.Length; i++)
        {
            if (count == -1)
            {
                for (int j = 0; j < chargeTokens.Length; j++)
                {
                    chargeTokens[j].gameObject.SetActive(false);
                }
            }
            else
            {
                // True when this manager's own GameObject is inactive. In that case token i also
                // plays its star effect.
                bool activeSelf = !gameObject.activeSelf;
                for (int j = 0; j < chargeTokens.Length; j++)
                {
                    chargeTokens[j].gameObject.SetActive(true);
                }

                if (activeSelf)
                {
                    chargeTokens[i].ShowStarEffect();
                }

                // Only the newest token, at count - 1, is animated, so raising count by one per
                // call animates one token per step.
                if ((chargeTokenAnimation != ChargeTokenAnimationType.None) && (i == count - 1))
                {
                    chargeTokens[i].Toggle(i < count, chargeTokenAnimation, chargeTokenStash.tokenIconTransform);
                }
                else
                {
                    chargeTokens[i].Toggle(i < count, ChargeTokenAnimationType.None, null);
                }
            }
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Instantiates the charge tokens and positions it in a circle around the
    /// center.
    /// </summary>
    private void CreateChargeTokens()
    {
        int numberOfChargeTokens = 0;
        switch (orbType)
        {
            case UISpecialOrbController.SpecialOrbType.ManaPotion:
                numberOfChargeTokens = PlayerManager.GetLocalPlayer().settings.maxManaBundles;
                break;
            case UISpecialOrbController.SpecialOrbType.TitanPower:
                numberOfChargeTokens = PlayerManager.GetLocalPlayer().settings.maxTitanPowers;
                break;
        }

        chargeTokens = new UIChargeTokenController[numberOfChargeTokens];
        // Fills the array from the last index down. Each position depends only on i, so the order
        // does not change the layout.
        for (int i = numberOfChargeTokens - 1; i >= 0; i--)
        {
            chargeTokens[i] = Instantiate(chargeTokenPrefab);
            chargeTokens[i].transform.SetParent(this.transform, false);

            // Each token sits 27 degrees further around the circle than the one before. For
            // example, index 2 is at 54 degrees, which gives about (45.3, 62.3) at radius 77.
            var rotation = Quaternion.Euler(0, 0, i * 27f);
            Vector3 pos = rotation * new Vector3(placementRadius, 0, 0);
            // When the manager sits right of its parent's origin, the arc is mirrored so that it
            // fans out the other way.
            if (this.transform.localPosition.x > 0)
            {
                pos.x *= -1;
            }
            // Set after SetParent so that the position is relative to this manager.
            chargeTokens[i].GetComponent<RectTransform>().anchoredPosition = pos;

            chargeTokens[i].Init(orbType);
        }
    }

    #endregion

    #region Coroutines

    private IEnumerator CoAnimateInChargeTokens()
    {
        // Number of charges the player holds now, read from the player's stats.
        int chargeCount = 0;
        switch (orbType)
        {
            case UISpecialOrbController.SpecialOrbType.ManaPotion:
                chargeCount = PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.ManaPotion);
                break;
            case UISpecialOrbController.SpecialOrbType.TitanPower:
                chargeCount = PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.TitanPower);
                // Titan Power waits an extra 1.1 seconds before the 0.1-second delay both orb
                // types share.
                yield return new WaitForSeconds(1.1f);
                break;
        }

        yield return new WaitForSeconds(0.1f);
        chargeTokenStash.AnimateIn();

        yield return new WaitForSeconds(0.7f);

        if (chargeCount > 0)
        {
            // Each step lights one more token and shows the stash reduced by the number of tokens
            // lit so far. For example, with 5 in settings and 3 charges, the stash shows 4, then
            // 3, then 2, 0.15 seconds apart.
            for (int i = 0; i < chargeCount; i++)
            {
                SetNumberOfChargeTokens(i + 1, ChargeTokenAnimationType.AnimateIn);
                StartCoroutine(CoUpdateChargeStashCount(-(i + 1)));

                switch (orbType)
                {
                    case UISpecialOrbController.SpecialOrbType.ManaPotion:
                        TitanAudioManager.GetCoreGameAudio().chargesManaPotionAdd.Play();
                        break;
                    case UISpecialOrbController.SpecialOrbType.TitanPower:
                        TitanAudioManager.GetCoreGameAudio().chargesTitanPowerAdd.Play();
                        break;
                }
                yield return new WaitForSeconds(0.15f);
            }
        }
        else
        {
            // With no charges, the stash is still set to the settings count, and the extra wait
            // keeps the sequence timed like a filled one.
            StartCoroutine(CoUpdateChargeStashCount(0));
            yield return new WaitForSeconds(0.6f);
        }

        yield return new WaitForSeconds(0.3f);
        chargeTokenStash.AnimateOut();

        // Turns off the trails on the child tokens once the movement has finished.
        TrailRenderer[] trailRenderers = gameObject.GetComponentsInChildren<TrailRenderer>();
        for (int i = 0; i < trailRenderers.Length; i++)
        {
            trailRenderers[i].enabled = false;
        }
    }

    private IEnumerator CoAnimateOutChargeTokens()
    {
        PlayerGameSettings playerSettings = PlayerManager.GetLocalPlayer().settings;
        int chargesLeft = 0;
        int chargesAvailableFromStart = 0;
        switch (orbType)
        {
            case UISpecialOrbController.SpecialOrbType.ManaPotion:
                chargesLeft = PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.ManaPotion);
                // Charges available when play began, capped at the number of tokens. It is the
                // base for each stash count shown below.
                chargesAvailableFromStart = Mathf.Min(playerSettings.numManaBundles, playerSettings.maxManaBundles);
                // In a tutorial whose rules make mana bundles free, nothing is returned and the
                // stash is left untouched.
                if (Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.data.rules.freeManaBundles)
                    yield break;
                break;
            case UISpecialOrbController.SpecialOrbType.TitanPower:
                chargesLeft = PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.TitanPower);
                chargesAvailableFromStart = Mathf.Min(playerSettings.numTitanPowers, playerSettings.maxTitanPowers);
                if (Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.data.rules.freeTitanPowers)
                    yield break;
                break;
        }

        // With no charges left, the stash never slides in.
        if (chargesLeft < 1)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.8f);
        TitanAudioManager.GetCoreGameAudio().chargesSlideIn.Play();
        chargeTokenStash.AnimateIn();

        yield return new WaitForSeconds(0.7f);

        if (chargesLeft > 0)
        {
            // Turns tokens off from the highest index down. Each call with count i + 1 animates
            // token i out.
            for (int i = chargesLeft - 1; i >= 0; i--)
            {
                SetNumberOfChargeTokens(i + 1, ChargeTokenAnimationType.AnimateOut);
                // The modifier is -start + (left - i), and it shows 0.4 seconds late so that it
                // lands as each token arrives. For example, with 5 in settings, a start of 5 and 2
                // charges left, i = 1 gives -4 and a stash of 1, then i = 0 gives -3 and a stash
                // of 2.
                StartCoroutine(CoUpdateChargeStashCount(-chargesAvailableFromStart + (chargesLeft - i), 0.4f));
                TitanAudioManager.GetCoreGameAudio().chargesReturn.Play();
                yield return new WaitForSeconds(0.15f);
            }
        }

        yield return new WaitForSeconds(0.8f);

        TrailRenderer[] trailRenderers = gameObject.GetComponentsInChildren<TrailRenderer>();
        for (int i = 0; i < trailRenderers.Length; i++)
        {
            trailRenderers[i].enabled = false;
        }
    }

    /// <summary>
    /// Sets the stats HUD stash count.
    /// </summary>
    private IEnumerator CoUpdateChargeStashCount(int modifier = 0, float delay = 0)
    {
        // Waits delay seconds before writing. With the default of 0 it still yields once first.
        yield return new WaitForSeconds(delay);

        switch (orbType)
        {
            case UISpecialOrbController.SpecialOrbType.ManaPotion:
                // The shown value is the settings count plus the modifier. Negative modifiers
                // leave out the charges the lit tokens stand for.
                chargeTokenStash.SetChargeCount(PlayerManager.GetLocalPlayer().settings.numManaBundles + modifier);
                break;
            case UISpecialOrbController.SpecialOrbType.TitanPower:
                chargeTokenStash.SetChargeCount(PlayerManager.GetLocalPlayer().settings.numTitanPowers + modifier);
                break;
        }
    }

    #endregion
}
