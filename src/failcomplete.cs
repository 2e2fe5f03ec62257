/*
 * Runs the result screen. Start shows a banner ad and reads the static fail and complete flags of
 * gameplay and gameplay1 to decide which panels appear. The buttons go to the main menu, replay
 * the current mode, go to the loading scene or open store pages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class failcomplete : MonoBehaviour
{
    public GameObject fail;
    public GameObject complete;
    public GameObject complete1;
    public static bool lvlpanel;
    bool once;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        AdsManager.Instance.ShowFacebookBanner();
        lvlpanel = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        once = true;
        // The fail panel shows if either gameplay class failed. complete maps to gameplay and
        // complete1 to gameplay1, and since the checks are independent, several panels can show at
        // once.
        if (gameplay.fail == true || gameplay1.fail == true)
        {
            fail.SetActive(true);
        }
        if (gameplay.complete == true)
        {
            complete.SetActive(true);
        }
        if (gameplay1.complete1 == true)
        {
            complete1.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (once)
        {
            once = false;
        }

    }

    public void next()
    {
        // The flag is static, so it is set before loading and survives into "mainmenu".
        lvlpanel = true;
        SceneManager.LoadScene("mainmenu");
    }
    public void restart()
    {
        if (modeselection.parking)
        {
            SceneManager.LoadScene("gameplayparking");
        }
        if (modeselection.free)
        {
            SceneManager.LoadScene("gameplayfreedrive");
        }
        // LoadScene is deferred to the end of the frame, so this line still runs and the banner is
        // hidden.
        AdsManager.Instance.HideFacebookBanner();
    }
    public void home()
    {
        SceneManager.LoadScene("Loading");
    }
    public void rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citydrive");
    }
    public void rategangsterAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gangster.gangwar.crime.mission");
    }
    public void rateusSpyAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.call.of.us.spy.combat.mission");
    }
    public void ratezombieAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombies.frontier.dead.killer");
    }
    public void ratefighterjetAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.wings.of.attack");
    }
}
