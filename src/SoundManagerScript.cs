using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
    public static AudioSource buttonAudioSource;
    public static AudioSource tapAudioSource;
    public static AudioSource gameOverAudioSource;

    public AudioSource buttonSource;
    public AudioSource tapSource;
    public AudioSource gameOverSource;

    void Awake()
    {
        //keep the sources of the managers kept from the first menu, a second menu's are destroyed
        if(buttonAudioSource == null)
        {
            buttonAudioSource = buttonSource;
            tapAudioSource = tapSource;
            gameOverAudioSource = gameOverSource;
        }
    }
}
