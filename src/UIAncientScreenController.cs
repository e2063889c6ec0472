using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ancients' vault that the story screen opens before a tutorial match that brings an ancient
/// unit: one door per ancient of the tutorial, in the tutorial's order. The doors of earlier
/// ancients stand open, the match's own ancient breaks out of its door the first time (until its
/// unlock tip is seen), and its select button takes it into the match through the lobby.
/// </summary>
public class UIAncientScreenController : UIController.ScreenManager.UIScreen
{
    public UIAncientDoorController[] doors;

    [SerializeField]
    private UIAncientScreenCam cameraController;

    [SerializeField]
    private UIAncientScreenBuyButtonController buyButtonPrefab;

    [SerializeField]
    private UILabel titleLabel;

    public override void Show(Action callback)
    {
        base.Show(() =>
        {
            titleLabel.text = Strings.Get(StringID.ANCIENT_UNIT_SCREEN_TITLE);
            TitanAudioManager.GetMainMenuAudio().LoadingMusic.Stop(1f, 0f);

            TutorialManager tutorial = GameManager.instance.TutorialManager;
            AncientUnit current = tutorial.GetAncientUnitIdForCurrentMatch();
            List<AncientUnit> ancients = tutorial.GetAllAncientUnitIds();
            int index = Mathf.Max(0, ancients.FindIndex(a => a.unitData.ID == current.unitData.ID));
            string tip = tutorial.TutorialMatchData.uiUnlockData.Length > 0 ? tutorial.TutorialMatchData.uiUnlockData[0].GetSelected() : null;
            bool reveal = tip != null && !GameManager.instance.PlayerProfile.Model.TipsSeen.Contains(tip);

            for (int i = 0; i < doors.Length && i < ancients.Count; i++)
            {
                doors[i].Init(ancients[i], i < index || (i == index && !reveal));
            }

            cameraController.TweenInCamera();
            callback.SafeInvoke();

            if (index >= doors.Length)
            {
                Select(current, tip);
                return;
            }

            UIAncientDoorController door = doors[index];
            // The door breaks once its model is there; the select button comes when the unit stands
            // free, made then so that it follows the door from its first frame.
            this.DelayUntilCondition(() => door.doneLoading, () =>
            {
                this.Delay(reveal ? door.ExplodeAndReveal() : 0f, () =>
                {
                    door.ShowSelectionAnimation();
                    UIAncientScreenBuyButtonController selectButton = NGUITools.AddChild(gameObject, buyButtonPrefab.gameObject).GetComponent<UIAncientScreenBuyButtonController>();
                    selectButton.Init(current, index, button =>
                    {
                        button.OnPurchaseComplete(true);
                        door.OnPurchaseComplete(true);
                        Select(current, tip);
                    });
                });
            });
        });
    }

    /// <summary>
    /// Marks the ancient's unlock as seen and starts the match with it.
    /// </summary>
    private void Select(AncientUnit ancient, string tip)
    {
        if (tip != null)
        {
            GameManager.instance.TutorialManager.MarkTutorialElementAsSeen(tip);
        }

        AncientUnitSelection selection;
        if (!GameManager.instance.PlayerProfile.Model.AncientUnitSelections.TryGetValue(ancient, out selection))
        {
            selection = new AncientUnitSelection { unit = ancient };
        }

        UIController.instance.otherPopupManager.FadeUI(0.5f, fadeout =>
        {
            UIController.instance.screenManager.PushScreen<LobbyScreen>(lobby =>
            {
                fadeout();
                lobby.StartGame(selection);
            });
        });
    }
}
