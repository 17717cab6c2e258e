/*
 * Plays the click, correct and wrong clips through one AudioSource, reached from other scripts
 * through the static share that Awake sets.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// share holds the most recently woken AudioManager.
    /// </summary>
    public static AudioManager share;
    public AudioSource audioSource;
    public AudioClip soundClick;
    public AudioClip soundCorrect;
    public AudioClip soundWrong;
    private void Awake()
    {
        share = this;
    }
    public void Click()
    {
        PlaySound(soundClick);
    }
    public void Correct()
    {
        PlaySound(soundCorrect);
    }
    public void Wrong()
    {
        PlaySound(soundWrong);
    }
    /// <summary>
    /// Plays only while the sound button is on.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        if (UIManager.share.statusAmThanh == TYPESOUND.TURNON)
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
