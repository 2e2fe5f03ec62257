/*
 * Runs one drive with the player's car: Start resets the shared static flags and turns on the
 * character and car that the selection screens chose. Trigger and collision callbacks on the car
 * react to signals, speed-limit zones, footpaths, fuel stations, boundaries and traffic cars. Each
 * score event writes a delta into points and raises pointsupdate, and Update adds it to runscore
 * and to the stored high score. Timed coroutines hide score popups, re-arm the one-shot guards and
 * put back speed-limit zone tags. A run ends through the static fail and complete flags, which
 * Update turns into a load of the failcomplete scene; healthbar also sets fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects a Rigidbody on the same object, since Update and OnCollisionEnter freeze or release the
/// car through its isKinematic flag.
/// </summary>
public class gameplay1 : MonoBehaviour
{
    /// <summary>
    /// True only between entering and leaving a fuelfill trigger; while it is set, Update adds 0.5
    /// to healthbar.health on each frame.
    /// </summary>
    private bool healthincrement;
    /// <summary>
    /// These statics outlive the component and are read or written by other scripts (healthbar sets
    /// fail), so Start resets each of them for a new run.
    /// </summary>
    public static bool fail = false;
    public static bool complete;
    public static bool complete1;
    /// <summary>
    /// Set on entering a red or yellow trigger; whichever is set first blocks the other, and
    /// leaving a signalplace trigger turns it into -150 or +150.
    /// </summary>
    public static bool Getpointsignal;
    public static bool Lostpointsignal;
    public static bool pointsupdate;
    /// <summary>
    /// Marks a pending +100 while the car is under the limit inside a zone; OnTriggerExit pays it
    /// out when the zone is left.
    /// </summary>
    public static bool Getpointslimit;
    public static bool Lostpointslimit;
    /// <summary>
    /// Locks signal scoring from leaving a signalplace until numberscall clears it 2.5 seconds
    /// later.
    /// </summary>
    public static bool pointscall;
    /// <summary>
    /// Blocks the speed-limit checks in OnTriggerStay for 2.5 seconds after a zone is left, until
    /// numberlimitcall clears it.
    /// </summary>
    public static bool pointslimitcall;
    public static bool footpathcall;
    public static bool getpointfootpath;
    /// <summary>
    /// Set by footpathexitcall once the car has left a footpath; footpathpointscall re-arms the
    /// footpath penalty only while this is still false.
    /// </summary>
    public static bool innerfootpathcall;
    public static bool policeend;
    /// <summary>
    /// Set once per score event before pointsupdate is raised; Update adds it to the run total
    /// runscore and to the stored high score.
    /// </summary>
    public static int points;
    public static float score;
    public static float highscore;
    public static float runscore;
    public Text checkpoint;
    public GameObject cmale;
    public GameObject cfemale;
    public GameObject car1;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    public GameObject pausepanel;
    public GameObject rulebreak;
    public GameObject bbtn;
    public GameObject sbtn;
    public GameObject tbtn;
    public GameObject sound;
    public GameObject mute;
    public GameObject traficspawner;
    public GameObject mirror;
    public GameObject pointsalert;
    public GameObject Ptxt150;
    public GameObject Ntxt150;
    public GameObject Ptxt100;
    public GameObject Ntxt100;
    public GameObject malepolicecar;
    public GameObject femalepolicecar;
    public GameObject rcccam;
    public GameObject policesound;
    public GameObject Ntxt10;
    public GameObject Ntxt200;
    public GameObject finetxt;
    public GameObject sitmale;
    public GameObject sitfemale;
    public GameObject playercanvas;
    private GameObject limitzone;
    public GameObject rcccanvas;
    public GameObject pausebtn;
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a restart from the pause menu,
        // which sets 0.01, would otherwise keep the run slowed down.
        Time.timeScale = 1f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Parenting the spawner to this object makes it move along with the car.
        traficspawner.transform.parent = gameObject.transform;
        fail = false;
        complete = false;
        complete1 = false;
        pointsupdate = false;

        Getpointsignal = false;
        Lostpointsignal = false;
        Lostpointslimit = false;
        Getpointslimit = false;
        healthincrement = false;
        pointslimitcall = false;
        policeend = false;
        footpathcall = false;
        getpointfootpath = false;
        innerfootpathcall = false;
        pointscall = false;
        // runscore is the run total shown on screen; it restarts at zero on every load, while the
        // stored high score does not.
        runscore = 0;
        points = 0;
        //Sound
        mute.SetActive(false);
        sound.SetActive(true);

        //character selection
        if (characterselection.male == true)
        {
            cmale.SetActive(true);
            cfemale.SetActive(false);
        }
        if (characterselection.female == true)
        {
            cmale.SetActive(false);
            cfemale.SetActive(true);
        }

        // car selection
        if (Car.c1 == true)
        {
            car1.SetActive(true);
            car2.SetActive(false);
            car3.SetActive(false);
            car4.SetActive(false);
        }
        if (Car.c2 == true)
        {
            car1.SetActive(false);
            car2.SetActive(true);
            car3.SetActive(false);
            car4.SetActive(false);
        }
        if (Car.c3 == true)
        {
            car1.SetActive(false);
            car2.SetActive(false);
            car3.SetActive(true);
            car4.SetActive(false);
        }
        if (Car.c4 == true)
        {
            car1.SetActive(false);
            car2.SetActive(false);
            car3.SetActive(false);
            car4.SetActive(true);
        }

        checkpoint.text = points.ToString();

    }

    void Update()
    {
        if (fail || complete)
        {
            SceneManager.LoadScene("failcomplete");
        }
        // healthbar sets fuelempty when fuel is empty and fuelleft while fuel remains; each is
        // consumed once here to freeze or release the body.
        if (healthbar.fuelempty)
        {
            gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
            healthbar.fuelempty = false;
        }
        if (healthbar.fuelleft)
        {
            gameObject.transform.GetComponent<Rigidbody>().isKinematic = false;
            healthbar.fuelleft = false;
        }
        if (healthincrement)
        {
            // healthbar drains 0.02 per frame, so refuelling nets about 0.48 per frame; from a
            // health of 10 the cap of 100 is reached after about 188 frames.
            healthbar.health += 0.5f;
            if (healthbar.health >= 100)
            {
                healthbar.health = 100;
            }

        }
        // Applies a pending score event exactly once. Example: a high score of 300 and points of
        // -100 give runscore -= 100 and a stored high score of 200.
        if (pointsupdate)
        {
            runscore += points;
            checkpoint.text = runscore.ToString();
            highscore = points + PlayerPrefs.GetFloat("highscore");
            PlayerPrefs.SetFloat("highscore", highscore);
            pointsupdate = false;
        }
        // At -500 or below the run fails after 3 seconds; because runscore stays there, a new
        // coroutine starts on every frame.
        if (runscore <=-500)
        {
            pointsalert.SetActive(true);
            StartCoroutine("failcall");
        }
        // At 1000 or more complete1 and complete are set after 1.5 seconds; complete loads the end
        // scene, where complete1 shows the free-drive result.
        if(runscore>=1000)
        {
            StartCoroutine("complete1call");
            StartCoroutine("completecall");
        }

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "boundery")
        {
            mirror.SetActive(true);
            gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine("failcall");
        }
        // policeend stops a second traffic hit from restarting the police sequence for the rest of
        // the run.
        if(policeend == false)
        {
            if (col.gameObject.tag == "TrafficCar")
            {
                policeend = true;
                col.gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
                sitmale.SetActive(false);
                sitfemale.SetActive(false);
                rcccanvas.SetActive(false);
                playercanvas.SetActive(false);
                pausebtn.SetActive(false);
                gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
                policesound.SetActive(true);
                mirror.SetActive(true);
                // The sequence waits 2 seconds before showing the police car and applying the -500
                // fine, then 5 more before fail is set; from a runscore of 0 the fine reaches
                // -500, so Update's failcall ends the run about 3 seconds after the fine instead.
                StartCoroutine("policescenecall");
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "fuelfill")
        {
            healthincrement = true;
        }
        // Signal colours are recorded only while pointscall is clear, so a signal entered less
        // than 2.5 seconds after leaving a signalplace is ignored.
        if(pointscall == false)
        {
            // Red counts only if yellow was not recorded first, and yellow only if red was not, so
            // the first colour entered decides the result at the signalplace exit.
            if (Getpointsignal == false)
            {
                if (col.gameObject.tag == "red")
                {
                    Lostpointsignal = true;
                }
            }
            if (Lostpointsignal == false)
            {
                if (col.gameObject.tag == "yellow")
                {
                    Getpointsignal = true;
                }
            }
        }
        if(col.gameObject.tag == "path")
        {
            Destroy(col.gameObject);
        }
    }

    /// <summary>
    /// Runs on every physics step while the car overlaps a trigger, so the limit and footpath
    /// checks rely on flags or retagging to score once.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if(pointslimitcall == false)
        { 
            if (col.gameObject.tag == "limit50")
            {
                // Remembers the zone so its tag can be changed; all three limits share this one
                // field.
                limitzone = col.gameObject;
                // At exactly 50 neither branch matches and no flag changes.
                if (RCC_CarControllerV3.myspeed > 50)
                {
                    // Retagging stops the limit50 check from matching again during this stay, so
                    // speeding is charged once: at 60 in a 50 zone the run loses 100, and the
                    // Untaggedlimit50 branch in OnTriggerExit schedules the tag's return.
                    limitzone.gameObject.tag = "Untaggedlimit50";
                    Lostpointslimit = true;
                    Getpointslimit = false;
                    // Lostpointslimit was just set, so this block runs and clears it again before
                    // the next physics step.
                    if (Lostpointslimit == true)
                    {
                        StartCoroutine("taglimitnumberscall");
                        Ntxt100.SetActive(true);
                        points = -100;
                        pointsupdate = true;
                        Lostpointslimit = false;
                    }
                }
                else if (RCC_CarControllerV3.myspeed < 50)
                {
                    // Under the limit only a pending reward is recorded; it is paid when the zone
                    // is left.
                    if (Lostpointslimit == false)
                    {
                        Getpointslimit = true;
                    }
                }
            }
            // Same rules as the limit50 zone, with a threshold of 65.
            if (col.gameObject.tag == "limit65")
            {
                limitzone = col.gameObject;
                if (RCC_CarControllerV3.myspeed > 65)
                {
                    limitzone.gameObject.tag = "Untaggedlimit65";
                    Lostpointslimit = true;
                    Getpointslimit = false;
                    if (Lostpointslimit == true)
                    {
                        StartCoroutine("taglimitnumberscall");
                        Ntxt100.SetActive(true);
                        points = -100;
                        pointsupdate = true;
                        Lostpointslimit = false;
                    }
                }
                else if (RCC_CarControllerV3.myspeed < 65)
                {
                    if (Lostpointslimit == false)
                    {
                        Getpointslimit = true;
                    }
                }
            }
            // Same rules, with a threshold of 30.
            if (col.gameObject.tag == "limit30")
            {
                limitzone = col.gameObject;
                if (RCC_CarControllerV3.myspeed > 30)
                {
                    limitzone.gameObject.tag = "Untaggedlimit30";
                    Lostpointslimit = true;
                    Getpointslimit = false;
                    if (Lostpointslimit == true)
                    {
                        StartCoroutine("taglimitnumberscall");
                        Ntxt100.SetActive(true);
                        points = -100;
                        pointsupdate = true;
                        Lostpointslimit = false;
                    }
                }
                else if (RCC_CarControllerV3.myspeed < 30)
                {
                    if (Lostpointslimit == false)
                    {
                        Getpointslimit = true;
                    }
                }
            }
        }
        // Charges 50 when a footpath is touched, then locks until footpathexitcall runs 2 seconds
        // after leaving or footpathpointscall runs after 10 seconds; staying on a footpath for 25
        // seconds is charged at 0, 10 and 20 seconds, 150 in all.
        if(footpathcall == false)
        {
            if (col.gameObject.tag == "footpath")
            {
                innerfootpathcall = false;
                Ntxt10.SetActive(true);
                points = -50;
                pointsupdate = true;
                getpointfootpath = true;
                StartCoroutine("footpathpointscall");
                StartCoroutine("footpathnumbercall");
                footpathcall = true;
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "fuelfill")
        {
            healthincrement = false;
        }
        if (col.gameObject.tag == "signalplace")
        {
            // OnTriggerEnter records at most one of the two signal flags, so at most one of the
            // two branches below runs; with neither set, leaving still locks signal scoring for
            // 2.5 seconds.
            StartCoroutine("numberscall");
            pointscall = true;
            if (Lostpointsignal)
            {
                points = -150;
                Ntxt150.SetActive(true);
                pointsupdate = true;
                Lostpointsignal = false;
            }
            if (Getpointsignal)
            {
                Ptxt150.SetActive(true);
                points = 150;
                pointsupdate = true;
                Getpointsignal = false;
            }
        }
        // A zone left under the limit is retagged, has its tag restored after 10.5 seconds and
        // pays +100; a zone already retagged for speeding does not match this branch.
        if (col.gameObject.tag == "limit50")
        {
            col.gameObject.tag = "Untaggedlimit50";
            StartCoroutine("tag50call", col.gameObject);
            pointslimitcall = true;
            StartCoroutine("numberlimitcall");
            if (Getpointslimit)
            {
                points = 100;
                Ptxt100.SetActive(true);
                pointsupdate = true;
                Getpointslimit = false;
            }
        }
        if (col.gameObject.tag == "limit65")
        {
            col.gameObject.tag = "Untaggedlimit65";
            StartCoroutine("tag65call", col.gameObject);
            pointslimitcall = true;
            StartCoroutine("numberlimitcall");
            if (Getpointslimit)
            {
                points = 100;
                Ptxt100.SetActive(true);
                pointsupdate = true;
                Getpointslimit = false;
            }
        }
        if (col.gameObject.tag == "limit30")
        {
            col.gameObject.tag = "Untaggedlimit30";
            StartCoroutine("tag30call", col.gameObject);
            pointslimitcall = true;
            StartCoroutine("numberlimitcall");
            if (Getpointslimit)
            {
                points = 100;
                Ptxt100.SetActive(true);
                pointsupdate = true;
                Getpointslimit = false;
            }
        }
        // The limit50 branch above retags the zone before this check runs, so a zone just left
        // there also matches here and gets a second restore that sets the same tag.
        if (col.gameObject.tag == "Untaggedlimit50")
        {
            StartCoroutine("tag50call", col.gameObject);
        }
        if (col.gameObject.tag == "Untaggedlimit65")
        {
            StartCoroutine("tag65call", col.gameObject);
        }
        if (col.gameObject.tag == "Untaggedlimit30")
        {
            StartCoroutine("tag30call", col.gameObject);
        }
        if (col.gameObject.tag == "footpath")
        {
            StartCoroutine("footpathexitcall");
        }

    }


    /// <summary>
    /// Reloads the current scene by build index; Start then resets every static flag for the new
    /// run.
    /// </summary>
    public void restart()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void resume()
    {
        Time.timeScale = 1f;
        pausepanel.SetActive(false);
    }
    public void home()
    {
        SceneManager.LoadScene("Loading");
    }
    /// <summary>
    /// A timeScale of 0.01 slows the game rather than stopping it, and scaled waits stretch with
    /// it: a 3-second WaitForSeconds takes 300 real seconds while paused.
    /// </summary>
    public void pause()
    {
        Time.timeScale = 0.01f;
        pausepanel.SetActive(true);
    }

    IEnumerator failcall()
    {
        yield return new WaitForSeconds(3);
        fail = true;
    }
    IEnumerator footpathnumbercall()
    {
        yield return new WaitForSeconds(3);
        Ntxt10.SetActive(false);

    }
    IEnumerator taglimitnumberscall()
    {
        yield return new WaitForSeconds(2);
        Ntxt100.SetActive(false);
    }
    /// <summary>
    /// If innerfootpathcall is still false, the car has not left the footpath since the last
    /// penalty, so the penalty is re-armed for another charge.
    /// </summary>
    IEnumerator footpathpointscall()
    {
        yield return new WaitForSeconds(10);
        if (innerfootpathcall == false)
        {
            footpathcall = false;
        }
    }
    IEnumerator footpathexitcall()
    {
        yield return new WaitForSeconds(2);
        innerfootpathcall = true;
        footpathcall = false;
    }

    /// <summary>
    /// Shows the police car that matches the chosen character, switches off the driving camera and
    /// mirror, and applies the fine before the final 5-second wait.
    /// </summary>
    IEnumerator policescenecall()
    {
        yield return new WaitForSeconds(2f);
        if (characterselection.male == true)
        {
            malepolicecar.SetActive(true);
        }
        if (characterselection.female == true)
        {
            femalepolicecar.SetActive(true);
        }
        rcccam.SetActive(false);
        mirror.SetActive(false);
        finetxt.SetActive(true);
        if (policeend == true)
        {
            Ntxt200.SetActive(true);
            // Example: a runscore of 300 drops to -200.
            points = -500;
            pointsupdate = true;
        }
        StartCoroutine("policefailcall");
    }
    IEnumerator policefailcall()
    {
        yield return new WaitForSeconds(5);
        Ntxt200.SetActive(false);
        fail = true;
    }
    /// <summary>
    /// completecall and complete1call both wait 1.5 seconds; Update starts a new pair on every
    /// frame while runscore is 1000 or more.
    /// </summary>
    IEnumerator completecall()
    {
        yield return new WaitForSeconds(1.5f);
        complete = true;
    }
    IEnumerator complete1call()
    {
        yield return new WaitForSeconds(1.5f);
        complete1 = true;
    }
    /// <summary>
    /// Hides both 100-point popups and re-enables the limit checks 2.5 seconds after a zone is
    /// left.
    /// </summary>
    IEnumerator numberlimitcall()
    {
        yield return new WaitForSeconds(2.5f);
        Ptxt100.SetActive(false);
        Ntxt100.SetActive(false);
        pointslimitcall = false;
    }

    /// <summary>
    /// Each restore coroutine is handed the zone that was left, so zones passed within 10.5 seconds
    /// of each other each get their own tag back.
    /// </summary>
    IEnumerator tag50call(GameObject zone)
    {
        yield return new WaitForSeconds(10.5f);
        zone.tag = "limit50";
    }
    IEnumerator tag65call(GameObject zone)
    {
        yield return new WaitForSeconds(10.5f);
        zone.tag = "limit65";
    }
    IEnumerator tag30call(GameObject zone)
    {
        yield return new WaitForSeconds(10.5f);
        zone.tag = "limit30";
    }

    IEnumerator numberscall()
    {
        yield return new WaitForSeconds(2.5f);
        Ptxt150.SetActive(false);
        Ntxt150.SetActive(false);
        pointscall = false;
    }
    /// <summary>
    /// Each of the three steering handlers shows one indicator object and sets the global
    /// RCC_Settings flags; uibtn clears both flags, so neither tilt nor wheel steering is used.
    /// </summary>
    public void tilt()
    {
        bbtn.SetActive(false);
        sbtn.SetActive(false);
        tbtn.SetActive(true);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void uibtn()
    {
        bbtn.SetActive(true);
        sbtn.SetActive(false);
        tbtn.SetActive(false);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }
    public void steering()
    {
        bbtn.SetActive(false);
        sbtn.SetActive(true);
        tbtn.SetActive(false);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }
    /// <summary>
    /// AudioListener.volume is global and kept across scenes; only the exact values 0 and 1 switch
    /// it, and any other volume leaves everything unchanged.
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
}
