/*
 * Opens a fixed web address through Application.OpenURL when the link is used.
 */
using UnityEngine;

public static class MenuWebBranding
{
    public static void OpenBox10Link()
    {
        Application.OpenURL("http://www.torriro.com");
    }
}
