using UnityEngine;
using Observer;

/// <summary>
/// The scene's speakers: on OnPlaySound, speaker idSpeaker plays clip idSound. Speaker 0 carries
/// the music.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioSource[] listAudioSource;
    [SerializeField] AudioClip[] listAudioClip;

    void Start()
    {
        this.RegisterListener(EventID.OnPlaySound, (param) => PlaySound((InforSound)param));
    }

    void PlaySound(InforSound inforSound)
    {
        listAudioSource[inforSound.idSpeaker].PlayOneShot(listAudioClip[inforSound.idSound]);
    }
}
