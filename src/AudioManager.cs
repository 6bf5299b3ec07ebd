/*
 * Plays sound through three AudioSources: one-shot effects on SoundEffectSource, a looping street
 * ambience on AmbientSource and a looping coin count on CoinCountSource. Awake publishes the
 * instance as Manager, which every static helper reads, so none may run before Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Manager;

    public AudioSource SoundEffectSource;
    public AudioSource AmbientSource;
    public AudioSource CoinCountSource;

    public AudioClip MenuForward;
    public AudioClip MenuBack;
    public AudioClip ShopUpgrade;
    public AudioClip AmbientStreet;
    public AudioClip CoinCount;
    public AudioClip MenuBongoTry;

    void Awake()
    {
        Manager = this;
    }

    public void PlaySound(AudioClip clip)
    {
        // Swapping the clip and calling Play restarts the effect source, so a new effect cuts off
        // the one playing.
        SoundEffectSource.clip = clip;
        SoundEffectSource.Play();
    }

    public static void PlayMenuForward()
    {
        Manager.PlaySound(Manager.MenuForward);
    }

    public static void PlayMenuBack()
    {
        Manager.PlaySound(Manager.MenuBack);
    }

    public static void PlayShopUpgrade()
    {
        Manager.PlaySound(Manager.ShopUpgrade);
    }

    public static void PlayAmbientStreet()
    {
        Manager.AmbientSource.clip = Manager.AmbientStreet;
        // Loop is set on each call, so the ambience repeats until StopAllAudio stops it.
        Manager.AmbientSource.loop = true;
        Manager.AmbientSource.Play();
    }

    public static void StopAllAudio()
    {
        Manager.SoundEffectSource.Stop();
        Manager.AmbientSource.Stop();
        Manager.CoinCountSource.Stop();
    }

    public static void StopSoundEffects()
    {
        Manager.SoundEffectSource.Stop();
    }

    public static void StartCoinCountAudio()
    {
        Manager.CoinCountSource.clip = Manager.CoinCount;
        Manager.CoinCountSource.loop = true;
        Manager.CoinCountSource.Play();
    }

    public static void EndCoinCountAudio()
    {
        Manager.CoinCountSource.Stop();
    }
}
