/*
 * Promo menu for the resource pack: showing it records ResourcePackPromoShown in PlayerPrefs at
 * once, Buy requests DiamondPurchase, and back pops the menu. HasCompleted reads the key that
 * NMenuManager's DiamondPurchase OnBought handler sets, so both places must use the same key.
 */
using System;
using UnityEngine;

public class MenuResourcePackPromo : IMenu
{
    public ButtonEventHandler BuyButton;
    public ButtonEventHandler BackButton;

    void Start()
    {
        BuyButton.onTouchUpInside += BuyButtonOnClick;
        BackButton.onTouchUpInside += BackButtonOnClick;
    }

    public bool HasShown()
    {
        return PlayerPrefs.GetInt("ResourcePackPromoShown", 0) == 1;
    }

    // Completed: the resource pack has been bought.
    public bool HasCompleted()
    {
        return PlayerPrefs.GetInt("somegreatkey", 0) == 1;
    }

    public override void Show()
    {
        base.Show();
        // Written on every Show, so HasShown stays true after the first display.
        PlayerPrefs.SetInt("ResourcePackPromoShown", 1);
        PlayerPrefs.Save();
    }

    void BuyButtonOnClick(object sender, EventArgs e)
    {
        AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DiamondPurchase);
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
        return "Resource Pack Promo";
    }
}
