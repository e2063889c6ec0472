using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One charge of a mana potion or titan power button: lit while the charge is there. It can fly in
/// from the stash icon or back to it.
/// </summary>
public class UIChargeTokenController : MonoBehaviour
{
    [SerializeField]
    private Image imageToken;

    [SerializeField]
    private Sprite spriteManaPotion;

    [SerializeField]
    private Sprite spriteTitanPower;

    [SerializeField]
    private ParticleSystem particlesStar;

    public void Init(UISpecialOrbController.SpecialOrbType orbType)
    {
        imageToken.sprite = orbType == UISpecialOrbController.SpecialOrbType.TitanPower ? spriteTitanPower : spriteManaPotion;
        imageToken.enabled = false;
    }

    /// <summary>
    /// AnimateIn lights the token at the stash icon and flies it to its place; AnimateOut flies it
    /// to the stash icon and puts it out there. Without animation a lit token is left where it is
    /// (a flight goes on) and a token put out goes back to its place.
    /// </summary>
    public void Toggle(bool isOn, UIChargeTokenManager.ChargeTokenAnimationType animation, Transform stashIcon)
    {
        Transform token = imageToken.transform;
        switch (animation)
        {
            case UIChargeTokenManager.ChargeTokenAnimationType.AnimateIn:
                Go.killAllTweensWithTarget(token);
                imageToken.enabled = true;
                token.position = stashIcon.position;
                Go.to(token, 0.3f, new GoTweenConfig().localPosition(Vector3.zero).setEaseType(GoEaseType.SineOut));
                break;
            case UIChargeTokenManager.ChargeTokenAnimationType.AnimateOut:
                Go.killAllTweensWithTarget(token);
                imageToken.enabled = true;
                Go.to(token, 0.3f, new GoTweenConfig().position(stashIcon.position).setEaseType(GoEaseType.SineIn)
                    .onComplete(t => Toggle(false, UIChargeTokenManager.ChargeTokenAnimationType.None, null)));
                break;
            default:
                if (!isOn)
                {
                    Go.killAllTweensWithTarget(token);
                    token.localPosition = Vector3.zero;
                }
                imageToken.enabled = isOn;
                break;
        }
    }

    public void ShowStarEffect()
    {
        particlesStar.Play();
    }
}
