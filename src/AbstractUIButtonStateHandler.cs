using UnityEngine;

/// <summary>
/// Watches a button and its label: each change of the button's state (normal, hover, pressed,
/// disabled) is passed once to StateChanged.
/// </summary>
public abstract class AbstractUIButtonStateHandler : MonoBehaviour
{
    [SerializeField] private UIButton _button;
    [SerializeField] private UILabel _label;

    private UIButtonColor.State _state;

    public UIButton Button
    {
        get { return _button; }
    }

    public UILabel Label
    {
        get { return _label; }
    }

    protected abstract void StateChanged(UIButtonColor.State oldState, UIButtonColor.State newState);

    private void Update()
    {
        if (_button.state != _state)
        {
            UIButtonColor.State old = _state;
            _state = _button.state;
            StateChanged(old, _state);
        }
    }
}
