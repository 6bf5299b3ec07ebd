/*
 * Menu that opens mystery boxes as soon as it is shown: each of boughtAmount boxes adds one random
 * consumable to PlayerData, the total is saved, and a label lists what was won. boughtAmount then
 * falls back to 1, so a caller buying several boxes sets it before displaying the menu. The back
 * button and the device back key both pop it off NMenuManager's stack.
 */
using System;
using System.Text;
using UnityEngine;

public class MenuMysteryBox : IMenu
{
    // Tokens needed to unlock each costume's mystery-box reward, by costume order.
    public static int[] characterAmounts = { 50, 100, 150, 200, 250, 300 };

    /// <summary>
    /// Order matches the switch cases in OpenBoxes and the indices of its prizes array.
    /// </summary>
    private static readonly string[] PRIZE_NAMES = { "Boost", "Super Boost", "Resurrection", "Super Resurrection", "Double Jump" };

    public ButtonEventHandler BackButton;
    public UILabel PrizeLabel;

    public int boughtAmount = 1;

    void Start()
    {
        // Subscribed once in Start; the handler ignores its arguments, so OnBackButtonPressed
        // calls it with nulls.
        BackButton.onTouchUpInside += BackButtonOnClick;
    }

    public override void Show()
    {
        base.Show();
        OpenBoxes();
    }

    // Each box gives one of the consumables the store sells, drawn evenly.
    void OpenBoxes()
    {
        int[] prizes = new int[PRIZE_NAMES.Length];
        for (int i = 0; i < boughtAmount; i++)
        {
            // The int overload of Range excludes its maximum, so prizes are 0 to 4, each with
            // chance 1/5.
            int prize = UnityEngine.Random.Range(0, PRIZE_NAMES.Length);
            prizes[prize]++;
            switch (prize)
            {
                case 0: PlayerData.Boost++; break;
                case 1: PlayerData.SuperBoost++; break;
                case 2: PlayerData.Resurrection++; break;
                case 3: PlayerData.SuperResurrection++; break;
                case 4: PlayerData.DoubleJump++; break;
            }
        }
        PlayerData.SaveAll();
        boughtAmount = 1;

        StringBuilder text = new StringBuilder("You got:");
        for (int i = 0; i < prizes.Length; i++)
        {
            if (prizes[i] > 0)
            {
                // E.g. three boxes giving two Boosts and one Resurrection read "You got:", "2 x
                // Boost", "1 x Resurrection" on separate lines; prizes not won are left out.
                text.Append("\n").Append(prizes[i]).Append(" x ").Append(PRIZE_NAMES[i]);
            }
        }
        PrizeLabel.text = text.ToString();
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
        return "Mystery Box";
    }
}
