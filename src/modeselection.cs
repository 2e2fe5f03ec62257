/*
 * Mode panel: freedrive and parkingfunction set the static free or parking flag, which Start
 * clears, and then open the character panel or the level panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class modeselection : MonoBehaviour
{
    public GameObject levelspanel;
    public GameObject charpanel;
    public GameObject modepanel;
    public GameObject menupanel;
    public static bool free;
    public static bool parking;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        free = false;
        parking = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Neither handler clears the other flag.
    /// </summary>
    public void freedrive()
    {
        modepanel.SetActive(false);
        charpanel.SetActive(true);
        free = true;
    }
    public void parkingfunction()
    {
        modepanel.SetActive(false);
        levelspanel.SetActive(true);
        parking = true;
    }
}
