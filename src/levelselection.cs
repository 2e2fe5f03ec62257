/*
 * Drives the level-select screen. Start shows or hides the lock over each level from 2 to 20,
 * based on whether the stored flag for the level before it is 1, and then clears every static
 * level flag. Each level button sets its own static flag and swaps the level list for the
 * character panel without loading a scene, so a later scene can read which level was picked. next
 * and previous page through four level pages, keeping one page active at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Every handler here is a public method with no parameters, so the scene's buttons can call it
/// directly.
/// </summary>
public class levelselection : MonoBehaviour
{
    /// <summary>
    /// Static so the choice outlives this screen; Start clears all twenty, so a flag holds only a
    /// pick made since the screen last loaded.
    /// </summary>
    public static bool lvl1;
    public static bool lvl2;
    public static bool lvl3;
    public static bool lvl4;
    public static bool lvl5;
    public static bool lvl6;
    public static bool lvl7;
    public static bool lvl8;
    public static bool lvl9;
    public static bool lvl10;
    public static bool lvl11;
    public static bool lvl12;
    public static bool lvl13;
    public static bool lvl14;
    public static bool lvl15;
    public static bool lvl16;
    public static bool lvl17;
    public static bool lvl18;
    public static bool lvl19;
    public static bool lvl20;
    /// <summary>
    /// One lock object per level from 2 to 20; level 1 has no lock and is always open.
    /// </summary>
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject lock5;
    public GameObject lock6;
    public GameObject lock7;
    public GameObject lock8;
    public GameObject lock9;
    public GameObject lock10;
    public GameObject lock11;
    public GameObject lock12;
    public GameObject lock13;
    public GameObject lock14;
    public GameObject lock15;
    public GameObject lock16;
    public GameObject lock17;
    public GameObject lock18;
    public GameObject lock19;
    public GameObject lock20;
    /// <summary>
    /// The four pages of level buttons; next and previous expect exactly one of them to be active.
    /// </summary>
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    public GameObject levelspanel;
    public GameObject charpanel;
    public GameObject modepanel;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and carries over from earlier scenes, so it is reset to normal
        // speed here.
        Time.timeScale = 1f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GetInt returns 0 for a missing key, so on first launch every lock from 2 to 20 is shown;
        // only a stored value of exactly 1 hides one. Example: l3 equal to 1 hides lock4.
        if (PlayerPrefs.GetInt("l1") == 1)
        {
            lock2.SetActive(false);
        }
        else
        {
            lock2.SetActive(true);
        }

        // Same rule for each following level: key ln decides the lock of level n+1.
        if (PlayerPrefs.GetInt("l2") == 1)
        {
            lock3.SetActive(false);
        }
        else
        {
            lock3.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l3") == 1)
        {
            lock4.SetActive(false);
        }
        else
        {
            lock4.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l4") == 1)
        {
            lock5.SetActive(false);
        }
        else
        {
            lock5.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l5") == 1)
        {
            lock6.SetActive(false);
        }
        else
        {
            lock6.SetActive(true);
        }

        if (PlayerPrefs.GetInt("l6") == 1)
        {
            lock7.SetActive(false);
        }
        else
        {
            lock7.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l7") == 1)
        {
            lock8.SetActive(false);
        }
        else
        {
            lock8.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l8") == 1)
        {
            lock9.SetActive(false);
        }
        else
        {
            lock9.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l9") == 1)
        {
            lock10.SetActive(false);
        }
        else
        {
            lock10.SetActive(true);
        }

        if (PlayerPrefs.GetInt("l10") == 1)
        {
            lock11.SetActive(false);
        }
        else
        {
            lock11.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l11") == 1)
        {
            lock12.SetActive(false);
        }
        else
        {
            lock12.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l12") == 1)
        {
            lock13.SetActive(false);
        }
        else
        {
            lock13.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l13") == 1)
        {
            lock14.SetActive(false);
        }
        else
        {
            lock14.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l14") == 1)
        {
            lock15.SetActive(false);
        }
        else
        {
            lock15.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l15") == 1)
        {
            lock16.SetActive(false);
        }
        else
        {
            lock16.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l16") == 1)
        {
            lock17.SetActive(false);
        }
        else
        {
            lock17.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l17") == 1)
        {
            lock18.SetActive(false);
        }
        else
        {
            lock18.SetActive(true);
        }
        if (PlayerPrefs.GetInt("l18") == 1)
        {
            lock19.SetActive(false);
        }
        else
        {
            lock19.SetActive(true);
        }
        // The last pair: l19 decides lock20, so no key exists for unlocking beyond level 20.
        if (PlayerPrefs.GetInt("l19") == 1)
        {
            lock20.SetActive(false);
        }
        else
        {
            lock20.SetActive(true);
        }
        // Cleared after the locks are set up, so a level picked before this screen loaded is
        // forgotten.
        lvl1 = false;
        lvl2 = false;
        lvl3 = false;
        lvl4 = false;
        lvl5 = false;
        lvl6 = false;
        lvl7 = false;
        lvl8 = false;
        lvl9 = false;
        lvl10 = false;
        lvl11 = false;
        lvl12 = false;
        lvl13 = false;
        lvl14 = false;
        lvl15 = false;
        lvl16 = false;
        lvl17 = false;
        lvl18 = false;
        lvl19 = false;
        lvl20 = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each levelN handler sets only its own flag and shows the character panel; it loads no scene
    /// and ignores the lock, so hiding a locked level's button is left to the lock object covering
    /// it.
    /// </summary>
    public void level1()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl1 = true;
    }
    public void level2()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl2 = true;
    }
    public void level3()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl3 = true;
    }
    public void level4()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl4 = true;
    }
    public void level5()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl5 = true;
    }
    public void level6()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl6 = true;
    }
    public void level7()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl7 = true;
    }
    public void level8()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl8 = true;
    }
    public void level9()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl9 = true;
    }
    public void level10()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl10 = true;
    }
    public void level11()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl11 = true;
    }
    public void level12()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl12 = true;
    }
    public void level13()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl13 = true;
    }
    public void level14()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl14 = true;
    }
    public void level15()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl15 = true;
    }
    public void level16()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl16 = true;
    }
    public void level17()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl17 = true;
    }
    public void level18()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl18 = true;
    }
    public void level19()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl19 = true;
    }
    public void level20()
    {
        charpanel.SetActive(true);
        levelspanel.SetActive(false);
        lvl20 = true;
    }
    /// <summary>
    /// Checks the pages in order p1, p2, p3 and moves forward from the first active one; from p4
    /// nothing happens, so the last page stays put.
    /// </summary>
    public void next()
    {
        if(p1.activeInHierarchy)
        {
            p2.SetActive(true);
            p1.SetActive(false);
        }
        else if(p2.activeInHierarchy)
        {
            p3.SetActive(true);
            p2.SetActive(false);
        }
        else if(p3.activeInHierarchy)
        {
            p4.SetActive(true);
            p3.SetActive(false);
        }
    }
    /// <summary>
    /// Mirrors next, checking from p4 downwards; from p1 nothing happens.
    /// </summary>
    public void previous()
    {
        if (p4.activeInHierarchy)
        {
            p3.SetActive(true);
            p4.SetActive(false);
        }
        else if (p3.activeInHierarchy)
        {
            p2.SetActive(true);
            p3.SetActive(false);
        }
        else if (p2.activeInHierarchy)
        {
            p1.SetActive(true);
            p2.SetActive(false);
        }
    }
}
