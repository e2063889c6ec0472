using System;
using UnityEngine;

/// <summary>
/// Chainable checks on a server result: each one handles its own kind and hands the result on, so a
/// caller lists one handler per kind. The error kinds show an error popup and run the action when
/// the player closes it.
/// </summary>
public static class DownloadResultExtensions
{
    public static DownloadResult ValidateSuccess(this DownloadResult result, Action action)
    {
        if (result == DownloadResult.Success)
        {
            action.SafeInvoke();
        }
        return result;
    }

    public static DownloadResult ValidateFailure(this DownloadResult result, Action action = null)
    {
        return ShowIf(result, DownloadResult.Failure, StringID.SERVER_ERROR, StringID.SERVER_ERROR_MESSAGE, StringID.POPUP_OK, action);
    }

    public static DownloadResult ValidateTimeOut(this DownloadResult result, Action action = null)
    {
        return ShowIf(result, DownloadResult.TimeOut, StringID.SERVER_TIMEOUT, StringID.SERVER_TIMEOUT_MESSAGE, action != null ? StringID.POPOUP_RETRY : StringID.POPUP_OK, action);
    }

    public static DownloadResult ValidateCouldNotConnect(this DownloadResult result, Action action = null)
    {
        return ShowIf(result, DownloadResult.CouldNotConnect, StringID.SERVER_COULD_NOT_CONNECT, StringID.SERVER_COULD_NOT_CONNECT_MESSAGE, action != null ? StringID.POPOUP_RETRY : StringID.POPUP_OK, action);
    }

    /// <summary>
    /// The button opens the store page of the app from the online settings, then runs the action.
    /// </summary>
    public static DownloadResult ValidateUpdateTheApp(this DownloadResult result, Action action = null)
    {
        return ShowIf(result, DownloadResult.UpdateTheApp, StringID.SERVER_UPDATE_APP, StringID.SERVER_UPDATE_APP_MESSAGE, StringID.SERVER_UPDATE_APP_BUTTON, () =>
        {
            var settings = OnlineSettingsValues.instance.onlineSettings.data;
            Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? settings.updateAppUrlIos : settings.updateAppUrlAndroid);
            action.SafeInvoke();
        });
    }

    public static DownloadResult ValidateServerRunningOldVersion(this DownloadResult result, Action action = null)
    {
        return ShowIf(result, DownloadResult.ServerRunningOldVersion, StringID.SERVER_RUNNING_OLD_VERION, StringID.SERVER_RUNNING_OLD_VERION_MESSAGE, StringID.POPUP_OK, action);
    }

    private static DownloadResult ShowIf(DownloadResult result, DownloadResult kind, string title, string message, string button, Action action)
    {
        if (result == kind)
        {
            UIController.instance.otherPopupManager.CreateErrorPopup(Strings.Get(title), Strings.Get(message), Strings.Get(button), hide =>
            {
                hide();
                action.SafeInvoke();
            }, result.ErrorCode != 0 ? result.ErrorCode.ToString() : null);
        }
        return result;
    }
}
