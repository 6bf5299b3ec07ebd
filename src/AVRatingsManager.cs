/*
 * Serves as the base for rating prompts, with Start forwarding to an overridable OnStart that is
 * empty by default. Manager builds its instance on first use and keeps it after.
 */
using UnityEngine;

public abstract class AVRatingsManager : MonoBehaviour
{
    private static AVRatingsManager m_Manager;

    public static AVRatingsManager Manager
    {
        get
        {
            if (m_Manager == null)
            {
                // The getter creates a new GameObject carrying the concrete subclass it names.
                m_Manager = new GameObject("AVRatingsManager").AddComponent<AVRatingsManagerAmazon>();
            }
            return m_Manager;
        }
    }

    void Start()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {
    }

    public abstract bool HasRated();

    // The asked flag is kept across restarts.
    public virtual void AskToRate()
    {
        PlayerData.SaveAll();
    }
}
