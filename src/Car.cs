/*
 * Runs a car-selection screen with four car models shown as a carousel, stepped by next() and
 * previous(). car1 is shown with no unlock check, while car2 to car4 each need a purchase recorded
 * in the PlayerPrefs flags "u1" to "u3". The unlock methods spend from gameplay.highscore, which
 * holds the same persisted "highscore" value that is shown as the balance. select() records the
 * chosen car in a static flag and then returns to "mainmenu". Button handlers open and close the
 * panels, and Update polls AdsManager.adfail to report a failed ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Car : MonoBehaviour
{
    /// <summary>
    /// One selection flag per car model. Start clears them all and select() sets the one for the
    /// visible car, and being static they carry the choice into the next scene.
    /// </summary>
    public static bool c1;
    public static bool c2;
    public static bool c3;
    public static bool c4;

    public GameObject car1;
    public GameObject nxtbtn;
    public GameObject prebtn;
    public GameObject selectbtn;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    /// <summary>
    /// cl1 to cl3 are shown over car2 to car4 while the matching "u" flag is not 1. cu1 to cu3 are
    /// shown one at a time, paired with car2 to car4 whether unlocked or not.
    /// </summary>
    public GameObject cl1;
    public GameObject cl2;
    public GameObject cl3;
    public GameObject cu1;
    public GameObject cu2;
    public GameObject cu3;
    /// <summary>
    /// Set true by select() and cleared by Start; being static, it outlives the switch to
    /// "mainmenu".
    /// </summary>
    public static bool modepanelactive;

    public GameObject cashfailpanel;
    public GameObject badnetpanel;
    public GameObject adpanel;
    public GameObject shoppanel;
    public Text highscoretext;
    public GameObject buypanel1;
    public GameObject buypanel2;
    public GameObject buypanel3;

    void Start()
    {
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The same stored value is the shown total and the spendable balance. The
        // gameplay.highscore and gameplay1.highscore copies start from it, and the unlock methods
        // below deduct from gameplay.highscore.
        highscoretext.text = "" + PlayerPrefs.GetFloat("highscore");
        gameplay.highscore = PlayerPrefs.GetFloat("highscore");
        gameplay1.highscore = PlayerPrefs.GetFloat("highscore");
        modepanelactive = false;
        c1 = false;
        c2 = false;
        c3 = false;
        c4 = false;
        car1.SetActive(true);
        car2.SetActive(false);
        car3.SetActive(false);
        car4.SetActive(false);
        prebtn.SetActive(false);
        nxtbtn.SetActive(true);
    }

    /// <summary>
    /// Steps the carousel forward one car. Each branch shows car N+1, uses flag "uN" to choose
    /// between its cl overlay and the select button, and leaves only cuN visible. Because of
    /// else-if only one branch runs; with car4 showing nothing happens, and reaching car4 hides the
    /// next button. Example: from car2 with "u2" equal to 0, car3 appears with cl2 shown and select
    /// hidden.
    /// </summary>
    public void next()
    {
        if (car1.activeInHierarchy == true)
        {
            car1.SetActive(false);
            car2.SetActive(true);
            if (PlayerPrefs.GetInt("u1") == 1)
            {
                cl1.SetActive(false);
                selectbtn.SetActive(true);
            }
            else
            {
                cl1.SetActive(true);
                selectbtn.SetActive(false);
            }
            prebtn.SetActive(true);
            cu1.SetActive(true);
            cu2.SetActive(false);
            cu3.SetActive(false);
            cl2.SetActive(false);
            cl3.SetActive(false);
        }
        else if (car2.activeInHierarchy == true)
        {
            car2.SetActive(false);
            car3.SetActive(true);
            if (PlayerPrefs.GetInt("u2") == 1)
            {
                cl2.SetActive(false);
                selectbtn.SetActive(true);
            }
            else
            {
                cl2.SetActive(true);
                selectbtn.SetActive(false);
            }
            prebtn.SetActive(true);
            cu1.SetActive(false);
            cu2.SetActive(true);
            cu3.SetActive(false);
            cl1.SetActive(false);
            cl3.SetActive(false);
        }
        else if (car3.activeInHierarchy == true)
        {
            car3.SetActive(false);
            car4.SetActive(true);
            if (PlayerPrefs.GetInt("u3") == 1)
            {
                cl3.SetActive(false);
                selectbtn.SetActive(true);
            }
            else
            {
                cl3.SetActive(true);
                selectbtn.SetActive(false);
            }
            prebtn.SetActive(true);
            nxtbtn.SetActive(false);
            cu1.SetActive(false);
            cu2.SetActive(false);
            cu3.SetActive(true);
            cl1.SetActive(false);
            cl2.SetActive(false);

        }
    }


    /// <summary>
    /// Mirror of next(): car4 to car3 rechecks "u2", and car3 to car2 rechecks "u1". car2 to car1
    /// shows select, hides every cl and cu and turns the previous button off, since car1 has no
    /// unlock flag. With car1 showing nothing happens.
    /// </summary>
    public void previous()
    {
         if (car4.activeInHierarchy == true)
         {
            car4.SetActive(false);
            car3.SetActive(true);
            if (PlayerPrefs.GetInt("u2") == 1)
            {
                cl2.SetActive(false);
                selectbtn.SetActive(true);
            }
            else
            {
                cl2.SetActive(true);
                selectbtn.SetActive(false);
            }
            prebtn.SetActive(true);
            nxtbtn.SetActive(true);
            cu1.SetActive(false);
            cu2.SetActive(true);
            cu3.SetActive(false);
            cl1.SetActive(false);
            cl3.SetActive(false);
         }
         else if(car3.activeInHierarchy== true)
        {
            car3.SetActive(false);
            car2.SetActive(true);
            if (PlayerPrefs.GetInt("u1") == 1)
            {
                cl1.SetActive(false);
                selectbtn.SetActive(true);
            }
            else
            {
                cl1.SetActive(true);
                selectbtn.SetActive(false);
            }
            nxtbtn.SetActive(true);
            prebtn.SetActive(true);
            cu1.SetActive(true);
            cu2.SetActive(false);
            cu3.SetActive(false);
            cl2.SetActive(false);
            cl3.SetActive(false);
        }
        else  if (car2.activeInHierarchy == true)
        {
            car2.SetActive(false);
            car1.SetActive(true);
            prebtn.SetActive(false);
            selectbtn.SetActive(true);
            cu1.SetActive(false);
            cu2.SetActive(false);
            cu3.SetActive(false);
            cl1.SetActive(false);
            cl2.SetActive(false);
            cl3.SetActive(false);
        }
    }

    void Update()
    {
        // The flag is cleared after handling, so one ad failure opens the bad network panel once
        // instead of every frame.
        if (AdsManager.adfail == true)
        {
            badnetpanel.SetActive(true);
            adpanel.SetActive(false);
            AdsManager.adfail = false;
        }
    }

    /// <summary>
    /// Each car is checked separately, but the carousel keeps a single car active, so one flag gets
    /// set.
    /// </summary>
    public void select()
    {
        if (car1.activeInHierarchy == true)
        {
            c1 = true;
        }
        if (car2.activeInHierarchy == true)
        {
            c2 = true;
        }
        if (car3.activeInHierarchy == true)
        {
            c3 = true;
        }
        if (car4.activeInHierarchy == true)
        {
            c4 = true;
        }
        SceneManager.LoadScene("mainmenu");
        // LoadScene does not switch scenes until the frame ends, so this assignment still runs,
        // and being static the flag survives the switch.
        modepanelactive = true;
    }

    /// <summary>
    /// Buys car2 for 1500. The balance is checked and deducted in gameplay.highscore, written back
    /// to "highscore", and the label is refreshed from the stored value. Example: a balance of 2000
    /// becomes 500 and "u1" becomes 1, while a balance of 1400 changes nothing and opens the cash
    /// fail panel.
    /// </summary>
    public void carunlock1()
    {
        if (gameplay.highscore >= 1500)
        {
            PlayerPrefs.SetInt("u1", 1);
            gameplay.highscore -= 1500;
            PlayerPrefs.SetFloat("highscore", gameplay.highscore);
            highscoretext.text = "" + PlayerPrefs.GetFloat("highscore");
            cl1.SetActive(false);
            selectbtn.SetActive(true);
        }
        else
        {
            cashfailpanel.SetActive(true);
        }

    }
    /// <summary>
    /// Same as carunlock1, but for car3 at 2500, setting "u2" and hiding cl2.
    /// </summary>
    public void carunlock2()
    {
        if (gameplay.highscore >= 2500)
        {
            PlayerPrefs.SetInt("u2", 1);
            gameplay.highscore -= 2500;
            PlayerPrefs.SetFloat("highscore", gameplay.highscore);
            highscoretext.text = "" + PlayerPrefs.GetFloat("highscore");
            cl2.SetActive(false);
            selectbtn.SetActive(true);
        }
        else
        {
            cashfailpanel.SetActive(true);
        }
    }
    /// <summary>
    /// Same again for car4 at 3000, setting "u3" and hiding cl3.
    /// </summary>
    public void carunlock3()
    {
        if (gameplay.highscore >= 3000)
        {
            PlayerPrefs.SetInt("u3", 1);
            gameplay.highscore -= 3000;
            PlayerPrefs.SetFloat("highscore", gameplay.highscore);
            highscoretext.text = "" + PlayerPrefs.GetFloat("highscore");
            cl3.SetActive(false);
            selectbtn.SetActive(true);
        }
        else
        {
            cashfailpanel.SetActive(true);
        }
    }


    /// <summary>
    /// Closes all three buy panels, so one OK handler serves whichever of buycar1 to buycar3 opened
    /// its panel.
    /// </summary>
    public void Buypanel1ok()
    {
        buypanel1.SetActive(false);
        buypanel2.SetActive(false);
        buypanel3.SetActive(false);
    }
    public void buycar1()
    {
        buypanel1.SetActive(true);
    }
    public void buycar2()
    {
        buypanel2.SetActive(true);
    }
    public void buycar3()
    {
        buypanel3.SetActive(true);
    }
    public void cashpanelok()
    {
        cashfailpanel.SetActive(false);
    }
    public void badnetpanelok()
    {
        badnetpanel.SetActive(false);
    }
    public void ADPanel()
    {
        adpanel.SetActive(true);
    }
    public void ADPanelOK()
    {
        adpanel.SetActive(false);
    }

    public void ShopPanel()
    {
        shoppanel.SetActive(true);
    }
    public void ShopPanelOK()
    {
        shoppanel.SetActive(false);
    }
    public void back()
    {
        SceneManager.LoadScene("mainmenu");
    }

    /// <summary>
    /// Requests an ad through the AdsManager singleton; a failure comes back through
    /// AdsManager.adfail, which Update polls.
    /// </summary>
    public void ShowRewardedAd()
    {
            AdsManager.Instance.ShowFacebookInterstitialforreward();
      
    }



}
