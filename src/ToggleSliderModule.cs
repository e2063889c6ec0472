/*
 * Two-state switch whose knob is moved by a position tween. A drag to the right turns it on and a
 * drag to the left turns it off, while a click flips it. User changes animate and raise
 * OnStateChanged. Setting IsOn from code, or enabling the object, snaps the knob into place
 * without raising the event. The background sprite is swapped when the tween finishes, or at once
 * when snapping.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ToggleSliderModule : MonoBehaviour
{
    [SerializeField]
    private TweenPosition _tweenPos;

    [SerializeField]
    private UISprite _background;

    [SerializeField]
    [Limit(LimitAttribute.Type.Lower, 1e-45f)]
    private float _duration = 1e-45f;

    private bool _isOn;
    private int _draggingEndFrame;

    // Declare the event and its arguments
    public event Action<bool> OnStateChanged;

    private void Awake()
    {
        // Updates the background only when an animated move ends, so the sprite does not change
        // before the knob arrives.
        _tweenPos.AddOnFinished(SetBackgroundSpriteName);
        _tweenPos.duration = _duration;
        var listener = UIEventListener.Get(gameObject);
        listener.onDrag += (g, v) =>
        {
            if ((v.x > 0 && !IsOn) || (v.x < 0 && IsOn))
            {
                Toggle();
            }
        };
        // Records the frame when a drag ends, so the click that comes with releasing that same
        // drag does not toggle the switch a second time.
        listener.onDragEnd += g => _draggingEndFrame = Time.frameCount;
        listener.onClick += g =>
        {
            if (_draggingEndFrame != Time.frameCount)
            {
                Toggle();
            }
        };
    }

    private void Toggle()
    {
        _isOn = !_isOn;
        SetPosition();

        OnStateChanged.SafeInvoke(IsOn);
    }

    public bool IsOn
    {
        get
        {
            return _isOn;
        }
        // Snaps without animation and raises no event, so code can sync the state without sending
        // changes back to listeners.
        set
        {
            if (_isOn != value)
            {
                _isOn = value;
                SetPosition(true);
            }
        }
    }

    void OnEnable()
    {
        SetPosition(true);
    }

    void SetPosition(bool instant = false)
    {
        if (IsOn)
        {
            if (instant)
            {
                _tweenPos.enabled = false;
                _tweenPos.tweenFactor = 1f;
                _tweenPos.Sample(_tweenPos.tweenFactor, true);

                SetBackgroundSpriteName();
            }
            else
            {
                _tweenPos.PlayForward();
            }
        }
        else
        {
            if (instant)
            {
                _tweenPos.enabled = false;
                _tweenPos.tweenFactor = 0;
                _tweenPos.Sample(_tweenPos.tweenFactor, true);

                SetBackgroundSpriteName();
            }
            else
            {
                _tweenPos.PlayReverse();
            }
        }
    }

    void SetBackgroundSpriteName()
    {
        _background.spriteName = IsOn ? "backdrop_btn_settings_toggle_on" : "backdrop_btn_settings_toggle";
    }
}
