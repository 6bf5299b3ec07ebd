/*
 * Opens and hides the death-screen icons by toggling the DeathScreenIcons object with
 * NGUITools.SetActive.
 */
using UnityEngine;

public class GameIcons : MonoBehaviour
{
    public GameObject DeathScreenIcons;

    public void OpenDeathScreen()
    {
        NGUITools.SetActive(DeathScreenIcons, true);
    }

    public void HideDeathScreen()
    {
        NGUITools.SetActive(DeathScreenIcons, false);
    }
}
