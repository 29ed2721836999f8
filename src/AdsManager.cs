/*
 * Keeps one ads component alive across scene loads and shows banner or video ads unless a premium
 * flag is set. The flag is stored in PlayerPrefs under "isPremium" as 1 or 0, so SetPremium and
 * ClearPremium decide what later Show calls do. SetPremium also hides a banner that is already up.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    public string gameId = string.Empty;
    public int interestitialDelay = 3;
    public int gameOverCount;

    void Awake()
    {
        //one instance, kept across scene loads
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(gameId);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    bool IsPremium()
    {
        return PlayerPrefs.GetInt("isPremium", 0) == 1;
    }

    public void ShowBanner()
    {
        if(!IsPremium())
        {
            Advertisement.Banner.Show("banner");
        }
    }

    public void ShowInterestitial()
    {
        if(!IsPremium())
        {
            Advertisement.Show("video");
        }
    }

    public void SetPremium()
    {
        PlayerPrefs.SetInt("isPremium", 1);
        Advertisement.Banner.Hide();
    }

    public void ClearPremium()
    {
        PlayerPrefs.SetInt("isPremium", 0);
    }
}
