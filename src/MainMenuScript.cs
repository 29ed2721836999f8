/*
 * Drives the main menu. It loads the saved best score, starts endless pulsing tweens on the
 * best-score tag and six comment objects, applies the stored sound setting, and asks for a banner
 * ad two seconds after the scene starts. Buttons load the gameplay scene, slide the help panel
 * between PointB (shown) and PointA (hidden), toggle sound, open the store page and show the
 * leaderboard. Update adds keyboard shortcuts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainMenuScript : MonoBehaviour
{
    public GameObject HelpScreen;
    public GameObject howToPlayTag;
    public GameObject comment1;
    public GameObject comment2;
    public GameObject comment3;
    public GameObject comment4;
    public GameObject comment5;
    public GameObject comment6;
    public GameObject PointA;
    public GameObject PointB;
    public Text bestScoreText;

    private int bestScore;

    [Space(10)]
    public GameObject musicOn;
    public GameObject musicOff;

    [Space(10)]
    public string packageID = string.Empty;
    /// <summary>
    /// 1 means sound on and 0 means off, mirroring the soundStatus key in PlayerPrefs, which
    /// defaults to 1.
    /// </summary>
    private int soundStatus = 1;

    public void Play()
    {
        SoundManagerScript.buttonAudioSource.Play();

        SceneManager.LoadScene("Gameplay Mode");
    }

    public void Help()
    {
        SoundManagerScript.buttonAudioSource.Play();

        // Moves the help panel to PointB over 0.5 s; Back returns it to PointA.
        HelpScreen.transform.DOMove(PointB.transform.position, 0.5f).SetEase(Ease.InCirc);
    }

    public void Back()
    {
        SoundManagerScript.buttonAudioSource.Play();
        HelpScreen.transform.DOMove(PointA.transform.position, 0.5f).SetEase(Ease.InCirc);
    }

    public void Quit()
    {
        SoundManagerScript.buttonAudioSource.Play();
        Application.Quit();
    }

    // this function is called when scene is loaded
    void Start()
    {
        //tween animation for best score tag
        bestScoreText.gameObject.transform.parent.gameObject.transform.DOPunchScale(new Vector3(0.11f, 0.11f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);

        //tween animation for comments
        comment1.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);
        // A loop count of -1 repeats forever; each punch enlarges the scale by 0.05 with 5
        // vibrations over 0.5 s.
        comment2.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);
        comment3.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);
        comment4.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);
        comment5.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);
        comment6.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0f), 0.5f, 5, 0.5f).SetLoops(-1, LoopType.Yoyo);
        
        //load best score from PlayerPrefs (if it has otherwise its 0)
        if(PlayerPrefs.HasKey("bestscore"))
        {
            bestScore = PlayerPrefs.GetInt("bestscore");
        }
        bestScoreText.text = bestScore.ToString();

        //Start with sound status
        soundStatus = PlayerPrefs.GetInt("soundStatus", 1);

        // Pausing AudioListener silences all audio in the scene, so the setting applies without
        // touching each source.
        if (soundStatus == 1)
        {
            AudioListener.pause = false;

            // The icons are optional here, since a Unity object converts to false when unassigned
            // or destroyed.
            if (musicOn && musicOff)
            {
                musicOn.SetActive(true);
                musicOff.SetActive(false);
            }
        }
        else
        {
            AudioListener.pause = true;

            if (musicOn && musicOff)
            {
                musicOn.SetActive(false);
                musicOff.SetActive(true);
            }
        }
        //End with sound status

        Invoke("ShowBanner",2f);
    }

    public void MusicButtonAction()
    {
        //toggle sound status
        soundStatus = PlayerPrefs.GetInt("soundStatus", 1);

        // Reads the stored value rather than the field, so the saved setting decides which way the
        // toggle goes.
        if (soundStatus == 1)
        {
            AudioListener.pause = true;

            musicOn.SetActive(false);
            musicOff.SetActive(true);

            PlayerPrefs.SetInt("soundStatus", 0);
        }
        else
        {
            AudioListener.pause = false;

            musicOn.SetActive(true);
            musicOff.SetActive(false);

            PlayerPrefs.SetInt("soundStatus", 1);
        }
    }

    public void RateUsButton()
    {
        // Builds a store URI by appending packageID, which must be set in the inspector.
        string url = "market://details?id=" + packageID;
        Application.OpenURL(url);
    }

    /// <summary>
    /// Called through Invoke by name 2 seconds after Start, so renaming it stops the banner.
    /// </summary>
    private void ShowBanner()
    {
        AdsManager.instance.ShowBanner();
    }
    
    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so these calls repeat for as long as it
        // is down.
        if (Input.GetKey(KeyCode.P))
        {
            AdsManager.instance.SetPremium();
        }
        if (Input.GetKey(KeyCode.Q))
        {
            AdsManager.instance.ClearPremium();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void ShowLeaderBoard()
    {
        GPGLeadBoard.instance.ShowLeadBoard();
    }
}
