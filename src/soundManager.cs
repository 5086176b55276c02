using UnityEngine;

/// <summary>
/// One in each scene: plays the effects at SFXVol / 10 and the music at musicVol / 10.
/// </summary>
public class soundManager : MonoBehaviour {

    public      static  soundManager    instance;
    public      AudioSource             SFXSource;
    public      AudioSource             musicSource;

    void Awake() {
        instance            =   this;
    }

    void Start() {
        Update();
        musicSource.Play();
    }

    // Read every frame so a volume change takes effect while the music plays.
    void Update() {
        SFXSource.volume    =   PlayerPrefs.GetInt("SFXVol") / 10f;
        musicSource.volume  =   PlayerPrefs.GetInt("musicVol") / 10f;
    }

    // Plays to its end over whatever is playing.
    public void playSound(AudioClip clip) {
        SFXSource.PlayOneShot(clip);
    }

    // Cuts off what the effects source was playing.
    public void playSoundAllowInterrupt(AudioClip clip) {
        SFXSource.clip      =   clip;
        SFXSource.Play();
    }
}
