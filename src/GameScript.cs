/*
 * Runs one round of a two-car game. Each frame it moves both cars upward at a fixed speed, flips a
 * car between lanes on its button or key (A for red, K for blue), and spawns pooled obstacles at
 * scheduled times. The static isGameOver flag is read every frame. When it is true, the round is
 * closed once: the best score is saved, the game-over texts are filled, the car buttons are
 * disabled, and a coroutine starts that may show an interstitial before sliding the game-over
 * screen in. LateUpdate keeps the camera trailing the red car, and Replay and Home reload scenes
 * by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameScript : MonoBehaviour
{
    public Button redCarButton;
    public Button blueCarButton;
    public Text scoreText;
    public Text bestScoreText;
    public Text scoreText_GameOver;
    public Text bestScoreText_GameOver;
    /// <summary>
    /// Static, so another script can end the round; Update clears it after handling it, and
    /// isGameFinished keeps the round stopped from then on.
    /// </summary>
    public static bool isGameOver;
    private bool isGameFinished;

    /// <summary>
    /// Static values outlive a scene reload through Replay, which is why Start sets this back to 0.
    /// </summary>
    public static int score;

    /// <summary>
    /// Red starts at 1, so its first toggle plays the left animation; blue starts at the default 0,
    /// so its first toggle plays the right animation.
    /// </summary>
    private int redCarDirection = 1; //1 means right and 0 means left
    public Animator redCarAnimator;
    public Animator blueCarAnimator;
    private int blueCarDirection; //1 means right and 0 means left

    private int bestScore;

    public List<GameObject> bluePosList = new List<GameObject>();
    public List<GameObject> redPosList = new List<GameObject>();

    public GameObject redCar;
    public GameObject blueCar;
    public GameObject GameOverScreen;
    public GameObject PointA;
    public GameObject gameOverTag;
    public GameObject bestTag_GameOver;

    /// <summary>
    /// Despite the name, this holds the next spawn time in seconds since the scene loaded; each
    /// spawn adds 0.75 s, so blue spawns at 1, 1.75, 2.5 s and red at 0.75, 1.5, 2.25 s.
    /// </summary>
    private float blueGenInterval = 1f;
    private float redGenInterval = 0.75f;

    private float speed = 5f;

    private int selectBlue;
    private int selectRed;

    private GameObject myCam;

    public GameObject noAdsButton;

    private GameObject blueObstacle;
    private GameObject redObstacle;

    private int selectBluePattern;
    private int selectRedPattern;

    private int selectBluePos;
    private int selectRedPos;

    public void Replay()
    {
        SoundManagerScript.buttonAudioSource.Play();

        SceneManager.LoadScene("Gameplay Mode");
    }

    public void Home()
    {
        SoundManagerScript.buttonAudioSource.Play();
        SceneManager.LoadScene("Main Menu");
    }

    /// <summary>
    /// Plays the other lane's animation and flips redCarDirection; the A key in Update does the
    /// same thing.
    /// </summary>
    public void Red()
    {
        SoundManagerScript.tapAudioSource.Play();

        if(redCarDirection == 1)
        {
            redCarAnimator.Play("red_left_anim");
            redCarDirection = 0;
        }
        else
        {
            redCarAnimator.Play("red_right_anim");
            redCarDirection = 1;
        }
    }

    public void Blue()
    {
        SoundManagerScript.tapAudioSource.Play();

        if(blueCarDirection == 0)
        {
            blueCarAnimator.Play("blue_right_anim");
            blueCarDirection = 1;
        }
        else
        {
            blueCarAnimator.Play("blue_left_anim");
            blueCarDirection = 0;
        }
    }

    IEnumerator GameOverScreenRoutine()
    {
        // Everything below happens 0.75 s after the round ends.
        yield return new WaitForSeconds(0.75f);

        AdsManager.instance.gameOverCount++;
        // Counts game overs across rounds and shows an interstitial every interestitialDelay of
        // them; with a delay of 3, the third game over shows one and resets the count to 0.
        if(AdsManager.instance.gameOverCount >= AdsManager.instance.interestitialDelay)
        {
            AdsManager.instance.ShowInterestitial();
            AdsManager.instance.gameOverCount = 0;
        }

        SoundManagerScript.gameOverAudioSource.Play();

        // Slides the game-over screen to PointA over 0.75 s.
        GameOverScreen.transform.DOMove(PointA.transform.position, 0.75f).SetEase(Ease.InCirc);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The no-ads button is disabled only when the stored isPremium flag is 1; a missing key
        // counts as 0.
        int isPremium = PlayerPrefs.GetInt("isPremium",0);
        if(isPremium == 1)
        {
            noAdsButton.gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            noAdsButton.gameObject.GetComponent<Button>().interactable = true;
        }

        // Without a saved best score, bestScore stays 0 and the best-score text keeps whatever the
        // scene set.
        if(PlayerPrefs.HasKey("bestscore"))
        {
            bestScore = PlayerPrefs.GetInt("bestscore");
            bestScoreText.text = bestScore.ToString();
        }

        score = 0;

        // Found by name, so LateUpdate needs a camera object named exactly this.
        myCam = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the finished check, so the score text keeps refreshing after the round ends.
        scoreText.text = score.ToString();

        if(isGameFinished)
        {
            //do nothing if isGameFinished is true
            return;
        }
        
        if(isGameOver)
        {
            // Because of >=, equalling the best also saves and posts the score again.
            if(score >= bestScore)
            {
                bestScore = score;
                PlayerPrefs.SetInt("bestscore", bestScore);

                GPGLeadBoard.instance.PostScore(score);
            }
            scoreText_GameOver.text = score.ToString();
            bestScoreText_GameOver.text = bestScore.ToString();

            // Started by name, so renaming GameOverScreenRoutine breaks this without a compile
            // error.
            StartCoroutine("GameOverScreenRoutine");

            redCarButton.interactable = false;
            blueCarButton.interactable = false;

            // Setting isGameFinished and clearing isGameOver makes this block run once; later
            // frames return early, which stops movement, input and spawning.
            isGameFinished = true;
            isGameOver = false;
        }

        //if "a" key pressed down
        if(Input.GetKeyDown(KeyCode.A))
        {
            SoundManagerScript.tapAudioSource.Play();

            if(redCarDirection == 1)
            {
                redCarAnimator.Play("red_left_anim");
                redCarDirection = 0;
            }
            else
            {
                redCarAnimator.Play("red_right_anim");
                redCarDirection = 1;
            }
        }

        if(Input.GetKeyDown(KeyCode.K))
        {
            SoundManagerScript.tapAudioSource.Play();

            if(blueCarDirection == 0)
            {
                blueCarAnimator.Play("blue_right_anim");
                blueCarDirection = 1;
            }
            else
            {
                blueCarAnimator.Play("blue_left_anim");
                blueCarDirection = 0;
            }
        }

        // Scaled by frame time: at speed 5 and a 0.02 s frame, each car moves 0.1 units.
        redCar.transform.Translate(0, Time.deltaTime * speed, 0);
        blueCar.transform.Translate(0, Time.deltaTime * speed, 0);



        //blue obstacle generation
        if(Time.timeSinceLevelLoad >= blueGenInterval)
        {
            // Integer Random.Range excludes the upper bound, so lane and pattern are each 0 or 1;
            // bluePosList therefore needs at least two entries.
            selectBluePos = Random.Range(0, 2);
            selectBluePattern = Random.Range(0, 2);
            
            switch(selectBluePattern)
            {
                case 0:
                blueObstacle = NewObjectPoolingScript.current.GetBlueCirclePooledObject();
                blueObstacle.SetActive(true);
                // The obstacle takes the lane marker's position shifted by -90 on z.
                blueObstacle.transform.position = bluePosList[selectBluePos].transform.position + new Vector3(0f, 0f, -90f);
                break;

                case 1:
                blueObstacle = NewObjectPoolingScript.current.GetBlueCubePooledObject();
                blueObstacle.SetActive(true);
                blueObstacle.transform.position = bluePosList[selectBluePos].transform.position + new Vector3(0f, 0f, -90f);
                break;

                default:
                break;
            }

            // At most one obstacle spawns per frame, so after a long frame the schedule falls
            // behind and catches up one spawn per frame.
            blueGenInterval += 0.75f;
        }



        //red obstacle generation
        if(Time.timeSinceLevelLoad >= redGenInterval)
        {
            selectRedPos = Random.Range(0, 2);
            selectRedPattern = Random.Range(0, 2);
            
            switch(selectRedPattern)
            {
                case 0:
                redObstacle = NewObjectPoolingScript.current.GetRedCirclePooledObject();
                redObstacle.SetActive(true);
                redObstacle.transform.position = redPosList[selectRedPos].transform.position + new Vector3(0f, 0f, -90f);
                break;

                case 1:
                redObstacle = NewObjectPoolingScript.current.GetRedCubePooledObject();
                redObstacle.SetActive(true);
                redObstacle.transform.position = redPosList[selectRedPos].transform.position + new Vector3(0f, 0f, -90f);
                break;

                default:
                break;
            }

            redGenInterval += 0.75f;
        }      
    }

    void LateUpdate()
    {
        // Runs after Update, so it uses this frame's car position; the camera keeps its x and z
        // and sits 2.5 units above the red car.
        myCam.transform.position = new Vector3(myCam.transform.position.x, redCar.transform.position.y + 2.5f, myCam.transform.position.z);
    }

    public void ShowLeaderBoard()
    {
        GPGLeadBoard.instance.ShowLeadBoard();
    }
}
