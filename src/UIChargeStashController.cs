using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's stash of mana potion or titan power charges, shown beside the button while tokens
/// fly between it and the button: the number left in it, and the icon the tokens fly from and to.
/// </summary>
public class UIChargeStashController : MonoBehaviour
{
    public Transform tokenIconTransform;

    [SerializeField]
    private Text textChargeCount;

    public void AnimateIn()
    {
        Go.killAllTweensWithTarget(transform);
        gameObject.SetActive(true);
        Go.to(transform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
    }

    /// <summary>
    /// Shrinks away and is hidden until the next AnimateIn.
    /// </summary>
    public void AnimateOut()
    {
        Go.killAllTweensWithTarget(transform);
        Go.to(transform, 0.3f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn)
            .onComplete(t => gameObject.SetActive(false)));
    }

    public void SetChargeCount(int count)
    {
        textChargeCount.text = count.ToString();
    }

    void Awake()
    {
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }
}
