/*
 * Shows message boxes. The plain form goes straight to the Android dialogs, while the yes/no form
 * goes through AVDialogBox and turns its boolean answer into YES or NO for the caller.
 */
using System;

public enum AVMsgBoxType
{
    YES_NO
}

public enum AVMsgBoxResponse
{
    YES,
    NO
}

public static class AVMsgBox
{
    public static void Show(string title, string msg)
    {
        AVAndroidInterface.Dialogs.ShowMessageBox(title, msg);
    }

    public static void Show(string title, string msg, AVMsgBoxType type, Action<AVMsgBoxResponse> callback)
    {
        AVDialogBox.CreateYesNoBox(title, msg, yes => callback(yes ? AVMsgBoxResponse.YES : AVMsgBoxResponse.NO));
    }

    public static bool IsShowingDialog()
    {
        return AVAndroidInterface.Dialogs.IsShowingDialog();
    }
}
