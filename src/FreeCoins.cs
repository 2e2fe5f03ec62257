/*
 * Shows a video-not-available panel, and hides the ad panel, while the public static show flag is
 * set. WatchVideo starts an ad through AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FreeCoins : MonoBehaviour
{
    public static bool show = false;
    public GameObject vedioNotAvailablePanel;
    public GameObject adpanel;
    Rect windowRect = new Rect((Screen.width - 500) / 2, (Screen.height - 200) / 2, 600f, 150f);

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        if (show == true)
        {
            vedioNotAvailablePanel.SetActive(true);
            adpanel.SetActive(false);
        }
    }

    /// <summary>
    /// Clearing show matters, because Update reopens the panel every frame while it stays true.
    /// </summary>
    public void ok()
    {
        vedioNotAvailablePanel.SetActive(false);
        show = false;
    }


    public void WatchVideo()
    {
        AdsManager.Instance.ShowFacebookInterstitialforreward();
    }

}
