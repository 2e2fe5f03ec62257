using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fuel gauge: drains every frame, drives the image fill, and ends the run when the gauge reaches
/// empty.
/// </summary>
public class healthbar : MonoBehaviour
{
    private Image healthBar;
    private float maxhealth = 100;
    public static float health;
    public static bool fuelempty;
    public static bool fuelleft;
    public GameObject fueltext;
    void Start()
    {
        healthBar = GetComponent<Image>();
        health = maxhealth;
        fuelempty = false;
        fuelleft = false;
    }

    // Update is called once per frame
    void Update()
    {
        healthBar.fillAmount = health / maxhealth;
        // The drain is per frame, not per second; 100 units last 5000 frames.
        health -= 0.02f;
        // This keeps firing on every frame while empty, so fuelempty and a new fail coroutine are
        // raised each frame.
        if (healthBar.fillAmount <=0)
        {
            fuelempty = true;
            fueltext.SetActive(true);
            StartCoroutine("failcall");
        }
       if(healthBar.fillAmount>0)
        {
            fuelleft = true;
        }
    }

    IEnumerator failcall()
    {
        yield return new WaitForSeconds(4f);
        // Both gameplay scripts' fail flags are set, so the bar works in either scene.
        gameplay1.fail = true;
        gameplay.fail = true;
    }
}
