/*
 * Records a male or female choice in static flags and shows a loading object. Three seconds later
 * it loads the gameplay scene for the mode chosen in modeselection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class characterselection : MonoBehaviour
{
    public GameObject loading;
    public GameObject charpanel;
    public GameObject modepanel;
    public static bool male;
    public static bool female;
  
    bool once;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        male = false;
        female = false;
        once = false;
    }

    // Update is called once per frame
    void Update()
    {
       
        if (once)
        {
            
            once = false;
        }

    }

    public void load()
    {
        if (modeselection.free)
        {
            SceneManager.LoadScene("gameplayfreedrive");
        }
        if (modeselection.parking)
        {
            SceneManager.LoadScene("gameplayparking");
        }
    }

    public void malefunction()
    {
        once = true;
        loading.SetActive(true);
        // Invoke finds load by its name, so renaming that method breaks the delay. If neither mode
        // flag is set, load does nothing.
        Invoke("load", 3);
        male = true;
        
    }
    public void femalefunction()
    {
        once = true;
        loading.SetActive(true);
        Invoke("load", 3);
        female = true;
        
    }
}
