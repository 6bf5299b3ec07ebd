/*
 * Promotion menu whose only wired control is the back button, which, like the device back key,
 * pops it off the menu stack.
 */
using System;

public class MenuPromotion : IMenu
{
    public ButtonEventHandler BackButton;

    // The promoted costume's ID (Hero); no special promotion runs.
    public int costumeID = 5;
    public bool isSpecialEnabled = false;

    void Start()
    {
        BackButton.onTouchUpInside += BackButtonOnClick;
    }

    void BackButtonOnClick(object sender, EventArgs e)
    {
        NMenuManager.Manager.PopMenu();
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick(null, null);
    }

    public override string ToString()
    {
        return "Promotion";
    }
}
