// Stand-in for NGUI's UIWidgetContainer, UIButtonColor and UIButton (NGUI, the UI kit): a button's
// state (Normal, Hover, Pressed, Disabled) follows its presses; UIButton swaps the UISprite on its
// object to the state's sprite name and, on a tap's OnClick message, runs its onClick EventDelegates
// when enabled. Colours are not tweened (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer {
    public enum State { Normal, Pressed, Disabled }

    State mState;

    public State state { get { return mState; } set { SetState(value, false); } }

    public virtual bool isEnabled {
        get { return enabled; }
        set {
            if (enabled == value) return;
            enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public virtual void SetState(State state, bool instant) { mState = state; }

    protected virtual void OnPress(bool isPressed) {
        if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
    }
}

public class UIButton : UIButtonColor {
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string pressedSprite;
    public string disabledSprite;
    [SerializeField] string mNormalSprite;

    public string normalSprite {
        get {
            UISprite sprite = GetComponent<UISprite>();
            return string.IsNullOrEmpty(mNormalSprite) && sprite != null ? sprite.spriteName : mNormalSprite;
        }
        set {
            mNormalSprite = value;
            if (state == State.Normal) SetSprite(value);
        }
    }

    public override void SetState(State state, bool instant) {
        string normal = normalSprite;
        base.SetState(state, instant);
        mNormalSprite = normal;
        SetSprite(state == State.Pressed ? pressedSprite : state == State.Disabled ? disabledSprite : normal);
    }

    void SetSprite(string name) {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    protected virtual void OnClick() {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
