/*
 * Plays the game's one-shot sounds: each SingleType has its clip, played once on the AudioSource.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public enum SingleType
    {
        MENU_CLICK,
        GAMEOVER,
        FIGURE_PUT,
        ROTATE,
        EXPLOSION
    }

    /// <summary>
    /// Awake stores whichever instance woke last. GetInstance returns null until some Awake has
    /// run.
    /// </summary>
    public static SoundController instance;
    public AudioSource efxSource;
    public AudioClip menu_click;
    public AudioClip gameover;
    public AudioClip figure_put;
    public AudioClip rotate;
    public AudioClip explosion;

    public static SoundController GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Any value without its own case plays menu_click: MENU_CLICK itself, or a number cast to
    /// SingleType that matches no member.
    /// </summary>
    public void PlaySingle(SingleType _type)
    {
        switch (_type)
        {
            case SingleType.GAMEOVER: efxSource.PlayOneShot(gameover); break;
            case SingleType.FIGURE_PUT: efxSource.PlayOneShot(figure_put); break;
            case SingleType.ROTATE: efxSource.PlayOneShot(rotate); break;
            case SingleType.EXPLOSION: efxSource.PlayOneShot(explosion); break;
            default: efxSource.PlayOneShot(menu_click); break;
        }
    }
}
