/*
 * Turns an OnClick call on its object into an onTouchUpInside event, raised only when someone has
 * subscribed.
 */
using UnityEngine;
using System;

public delegate void BtnEventHandle(object sender, EventArgs e);

public class ButtonEventHandler : MonoBehaviour
{
    public event BtnEventHandle onTouchUpInside;

    void OnClick()
    {
        if (onTouchUpInside != null)
        {
            onTouchUpInside(this, EventArgs.Empty);
        }
    }
}
