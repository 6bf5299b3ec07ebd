/*
 * Shows native dialogs. A yes/no box sends its answer as a message to a temporary GameObject,
 * which passes it to the stored delegate and then destroys itself.
 */
using UnityEngine;

public class AVDialogBox : MonoBehaviour
{
    YesNoDialogFunction m_YesNoFunction;

    public static void showConfirmBox( string title, string message )
    {
        AVMsgBox.Show(title, message);
    }

    public static void CreateYesNoBox( string title, string msg, YesNoDialogFunction func )
    {
        // The object's name must match the target name passed on the next line, or the reply
        // cannot reach it.
        new GameObject("AVDialogBox " + title).AddComponent<AVDialogBox>().m_YesNoFunction = func;
        AVAndroidInterface.Dialogs.ShowYesNoBox(title, msg, "AVDialogBox " + title, "YesNoCallback");
    }
    public void YesNoCallback( string msg )
    {
        m_YesNoFunction(msg == "true");
        Destroy( gameObject );
    }

}
