/*
 * Base for every menu panel on NMenuManager's stack: Show and Hide toggle Panel, and each menu
 * must handle the back button.
 */
using UnityEngine;

public abstract class IMenu : MonoBehaviour
{
    protected const float TWEEN_POSITION_TIME = 0.3f;

    public GameObject Panel;

    protected bool m_Animating;

    public virtual void Show()
    {
        Panel.SetActive(true);
    }

    public virtual void Hide()
    {
        Panel.SetActive(false);
    }

    public bool IsPanelShowing()
    {
        return Panel.activeSelf;
    }

    public abstract void OnBackButtonPressed();
}
