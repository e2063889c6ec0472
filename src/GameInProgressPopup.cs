/*
 * Shows a countdown to a game's end time on the server clock, rewriting the message with the
 * minutes and seconds left and running the hide action once the time has passed.
 */
using System;
using UnityEngine;

public class GameInProgressPopup : OkPopup
{
    public void Show(DateTime endTime, Action<Action> hideAction, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock)
    {
        Show(hideAction, scaleIn, modalState);

        titleLabel.text = Strings.Get(StringID.GAME_IN_PROGRESS_TITLE);
        hideLabel.text = Strings.Get(StringID.POPUP_OK);

        // Starts at the maximum so the stop condition stays false until the update step has
        // computed the real time left.
        var span = TimeSpan.MaxValue;

        this.DelayUntilCondition(() => span < TimeSpan.Zero, () => HideAction.SafeInvoke(Hide),
            () =>
            {
                span = endTime - GameManager.instance.Server.ServerTime;

                // Pads single-digit seconds, so 125 seconds left reads "2 : 05" and 130 reads "2 :
                // 10".
                messageLabel.text = string.Format(Strings.Get(StringID.GAME_IN_PROGRESS_DESCRIPTION),
                    (span.Seconds > 9 ? string.Format("{0} : {1}", (int)span.TotalMinutes, span.Seconds) : string.Format("{0} : 0{1}", (int)span.TotalMinutes, span.Seconds)));
            });
    }
}
