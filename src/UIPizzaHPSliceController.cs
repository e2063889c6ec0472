/*
 * Draws one pizza slice that covers a band of HP between bottom and top. It shows a full,
 * half-broken or broken sprite, or hides itself, and reports when it disappears. The slice manager
 * sets the band with Init and passes every HP value to SetHP.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPizzaHPSliceController : MonoBehaviour {
    [SerializeField]
    Image imageBackground;


    [SerializeField]
    Sprite spriteFull;

    [SerializeField]
    Sprite spriteHalfBroken;

    [SerializeField]
    Sprite spriteBroken;

    float top;
    float bottom;

    /// <summary>
    /// top is the HP at or above which the slice is whole; bottom is the HP at or below which it is
    /// gone.
    /// </summary>
    public void Init(float top, float bottom)
    {
        this.top = top;
        this.bottom = bottom;
    }

    /// <summary>
    /// Example with top 50 and bottom 25: hp 50 or more is full, 37.5 to under 50 is half-broken,
    /// above 25 to under 37.5 is broken, and 25 or less hides the slice.
    /// </summary>
    public bool SetHP(int hp)
    {
        bool broke = false;

        if (hp >= top)
        {
            imageBackground.enabled = true;
            imageBackground.sprite = spriteFull;
        }
        else if (hp < top && hp >= top - (top - bottom) * 0.5f)
        {
            imageBackground.enabled = true;
            imageBackground.sprite = spriteHalfBroken;
        }
        else if (hp < top && hp > bottom)
        {
            imageBackground.enabled = true;
            imageBackground.sprite = spriteBroken;
        }
        else

        {
            // Returns true only on the change from visible to hidden, so later calls while it
            // stays hidden report nothing new.
            if(imageBackground.enabled)
            {
                broke = true;
            }
            imageBackground.enabled = false;
        }

                        

        return broke;
    }

    void Awake()
    {
        // Every slice starts whole and visible until the first SetHP.
        imageBackground.enabled = true;
        imageBackground.sprite = spriteFull;
    }
}
