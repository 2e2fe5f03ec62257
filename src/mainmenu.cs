/*
 * Drives the main menu panels. Update checks two static flags raised in other scenes and consumes
 * each one once, opening the level panel or the mode panel in place of the menu. The buttons
 * either swap panels, load the car selection scene, quit, open store and policy pages, toggle
 * global audio or pick one of three steering modes in the shared RCC_Settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainmenu : MonoBehaviour
{
    public GameObject menupanel;
    public GameObject modepanel;
    public GameObject settingpanel;
    public GameObject exitpanel;
    public GameObject sound;
    public GameObject mute;
    public GameObject btn;
    public GameObject ster;
    public GameObject tiltimg;
    public GameObject levelpanel;
    public GameObject charpanel;
    public GameObject levelspanel;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        mute.SetActive(false);
        sound.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag is cleared as soon as it is read, so its panel opens only once; if both were
        // set on the same frame, the level panel and the mode panel would both be active.
        if (failcomplete.lvlpanel)
        {
            menupanel.SetActive(false);
            levelpanel.SetActive(true);
            failcomplete.lvlpanel = false;
        }
        if (Car.modepanelactive)
        {
            modepanel.SetActive(true);
            menupanel.SetActive(false);
            Car.modepanelactive = false;
        }
    }

    /// <summary>
    /// play, modeback and car all load the carselection scene.
    /// </summary>
    public void play()
    {
        SceneManager.LoadScene("carselection");
    }
    public void setting()
    {
        settingpanel.SetActive(true);
        menupanel.SetActive(false);
    }
    public void back()
    {
        settingpanel.SetActive(false);
        menupanel.SetActive(true);
    }
    public void modeback()
    {
        SceneManager.LoadScene("carselection");
    }
    public void charback()
    {
        modepanel.SetActive(true);
        charpanel.SetActive(false);
    }
    public void lvlback()
    {
        modepanel.SetActive(true);
        levelspanel.SetActive(false);
    }
    public void car()
    {
        SceneManager.LoadScene("carselection");
    }
    public void exit()
    {
        exitpanel.SetActive(true);
        menupanel.SetActive(false);
    }
    /// <summary>
    /// Application.Quit ends the player but does nothing inside the editor.
    /// </summary>
    public void yes()
    {
        Application.Quit();
    }
    public void no()
    {
        exitpanel.SetActive(false);
        menupanel.SetActive(true);
    }
    /// <summary>
    /// These handlers open external pages in the device's browser or store app.
    /// </summary>
    public void rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citydrive");
    }
    public void rategangsterAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gangster.mission");
    }
    public void rateusSpyAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spy.combat.mission");
    }
    public void ratezombieAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombies.frontier");
    }
    public void ratefighterjetAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.wings.of.attack");
    }
    public void Moreus()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }
    public void privacypolicy()
    {
        Application.OpenURL("http://privacy.example/privacy-policy.html");
    }
    /// <summary>
    /// Only the exact volumes 0 and 1 switch; any other value leaves both icons unchanged.
    /// </summary>
    public void ToggleMusic()
    {
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            sound.SetActive(true);
            mute.SetActive(false);
        }
        else if (AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
            mute.SetActive(true);
            sound.SetActive(false);
        }
    }
    /// <summary>
    /// The three steering handlers show one indicator object and set the global RCC_Settings flags;
    /// uibtn clears both flags.
    /// </summary>
    public void uibtn()
    {
        btn.SetActive(true);
        ster.SetActive(false);
        tiltimg.SetActive(false);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }
    public void steering()
    {
        btn.SetActive(false);
        ster.SetActive(true);
        tiltimg.SetActive(false);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }
    public void tilt()
    {
        btn.SetActive(false);
        ster.SetActive(false);
        tiltimg.SetActive(true);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }
}
