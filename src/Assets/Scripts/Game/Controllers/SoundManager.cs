/*
 * Plays the table's effects through one shared AudioSource with PlayOneShot, so a new clip
 * overlays one still playing instead of cutting it. Callers reach the manager through the static
 * instance, which each Awake overwrites, so the last copy to awake is the one used.
 */
using UnityEngine;

/// <summary>The table's sound effects, played one at a time over its audio source.</summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource SoundSource;
    public AudioClip BetSound;
    public AudioClip DealingCardSound;
    public AudioClip CardSeenSound;
    public AudioClip TurnActionSound;
    public AudioClip FoldSound;
    public AudioClip InComePotSound;

    void Awake()
    {
        instance = this;
    }

    public void PlayBetSound()
    {
        PlaySound(BetSound);
    }

    public void PlayDealingCardSound()
    {
        PlaySound(DealingCardSound);
    }

    public void PlayCardSeen()
    {
        PlaySound(CardSeenSound);
    }

    public void PlayTurnActionSound()
    {
        PlaySound(TurnActionSound);
    }

    public void PlayFoldSoundSound()
    {
        PlaySound(FoldSound);
    }

    public void PlayInComePotSound()
    {
        PlaySound(InComePotSound);
    }

    private void PlaySound(AudioClip clip)
    {
        SoundSource.PlayOneShot(clip);
    }
}
