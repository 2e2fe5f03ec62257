/*
 * Runs one driving level from scene start to fail or completion. Start clears the shared static
 * flags, shows the chosen character, car and level, and places them at that level's start pose.
 * Trigger and collision callbacks judge signals, speed limits and crashes and stage a points value
 * with pointsupdate; Update adds it to runscore and the stored "highscore", ends the run at -500
 * and loads "failcomplete" once fail or complete is set. Timed coroutines hide score popups,
 * reopen checks, put zone tags back and set fail after a delay. Public methods serve the pause,
 * resume, restart, home, steering-mode and sound buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameplay : MonoBehaviour
{
	/// <summary>
	/// True only while this object is inside a "fuelfill" trigger; Update refills healthbar.health
	/// each frame while it holds.
	/// </summary>
	bool healthincrement;
	public GameObject cmale, cfemale, car1, car2, car3, car4;
	public GameObject pausepanel, rulebreak, mirror, traficspawner, pointsalert;
	/// <summary>
	/// Score popups: Ptxt150 and Ntxt150 appear on a +150 or -150 signal result, Ptxt100 and
	/// Ntxt100 on a +100 or -100 speed-limit result; Ntxt200 appears with the -500 police fine.
	/// </summary>
	public GameObject Ptxt150, Ntxt150, Ptxt100, Ntxt100;
	public GameObject malepolicecar, femalepolicecar, rcccam, policesound, Ntxt200, finetxt;
	/// <summary>
	/// Static, so other scripts can read or set these, and values survive a scene load until Start
	/// clears them; complete is only read in this class.
	/// </summary>
	public static  bool fail = false,complete=false, Getpointsignal = false, Lostpointsignal = false;
	/// <summary>
	/// pointsupdate hands a staged points value to Update, which applies it once and clears the
	/// flag. pointscall and pointslimitcall block new signal and speed-limit checks while a popup
	/// is shown; numberscall and numberlimitcall clear them.
	/// </summary>
	public static bool pointsupdate = false, Getpointslimit = false, Lostpointslimit = false,pointscall=false, pointslimitcall= false;
	/// <summary>
	/// notpark is set on every signal or speed penalty here but is not read in this class.
	/// </summary>
	public static bool policeend = false,notpark=false;
	public GameObject level1, level2, level3, level4,level5,level6,level7,level8,level9,level10,level11,level12
		,level13,level14,level15,level16,level17,level18,level19,level20;
	public GameObject bbtn, sbtn,tbtn,sound, mute;
	public GameObject sitmale, sitfemale,playercanvas;
	/// <summary>
	/// Holds only the latest event's amount, not a total: -150, 150, -100, 100 or -500.
	/// </summary>
	public static int points = 0;
	/// <summary>
	/// runscore is this run's running score shown on screen. highscore is the stored total after
	/// the latest event.
	/// </summary>
	public static float score,highscore,runscore;
	public Text checkpoint;
	/// <summary>
	/// The speed-limit zone most recently stayed in; it is retagged when a fine is given.
	/// </summary>
	GameObject limitzone;
	public GameObject rcccanvas,pausebtn;
	/// <summary>
	/// Time.timeScale is reset because pause leaves it at 0.01, and restart or home can load a
	/// scene from that state.
	/// </summary>
	void Start () {

		Time.timeScale = 1;
		AdsManager.Instance.HideFacebookBanner();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Making the traffic spawner a child of this object carries it along as this object moves.
		traficspawner.transform.parent = this.transform;
		// Static flags keep their values across scene loads, so each is cleared here; a fail left
		// true from the previous run would send Update straight back to "failcomplete".
		fail = false;
		complete = false;
		mute.SetActive(false);
		sound.SetActive(true);
		healthincrement = false;policeend = false;
		pointscall = false;pointslimitcall = false;pointsupdate = false;notpark=false;
		runscore = 0;
		points = 0;
		Getpointsignal = false;Lostpointsignal = false;Getpointslimit = false;Lostpointslimit = false;
		healthincrement = false;
		// All twenty level roots start hidden so only the selected one stays active; Update uses
		// activeInHierarchy to decide which level key to unlock.
		level1.SetActive(false);
		level2.SetActive(false);level3.SetActive(false);level4.SetActive(false);level5.SetActive(false);level6.SetActive(false);level7.SetActive(false);
		level8.SetActive(false);level9.SetActive(false);level10.SetActive(false);level11.SetActive(false);level12.SetActive(false);level13.SetActive(false);
		level14.SetActive(false);
		level15.SetActive(false);level16.SetActive(false);level17.SetActive(false);level18.SetActive(false);level19.SetActive(false);level20.SetActive(false);
		// These are separate ifs rather than else-if, so if more than one selection flag were
		// true, the later block's choices stand.
		if(characterselection.male)
		{
			cmale.SetActive(true);
			cfemale.SetActive(false);
		}
		if(characterselection.female)
		{
			cmale.SetActive(false);
			cfemale.SetActive(true);
		}
		if(Car.c1)
		{
			car1.SetActive(true);
			car2.SetActive(false);car3.SetActive(false);car4.SetActive(false);
		}
		if(Car.c2)
		{
			car1.SetActive(false);
			car2.SetActive(true);car3.SetActive(false);car4.SetActive(false);
		}
		if(Car.c3)
		{
			car1.SetActive(false);
			car2.SetActive(false); car3.SetActive(true);car4.SetActive(false);
		}
		if(Car.c4)
		{
			car1.SetActive(false);
			car2.SetActive(false); car3.SetActive(false);car4.SetActive(true);
		}
		// Each level block moves this object and both character models to fixed world positions
		// and yaw angles. Both characters get the same pose; only the one activated above is
		// visible. Levels 7 and 15 use the same poses.
		if(levelselection.lvl1)
		{
			this.transform.position = new Vector3(956.2f,20.77f, 977.0f);
			this.transform.localEulerAngles = new Vector3(0,-90,0);
			cmale.transform.position = new Vector3(963.99f,20.77f, 969.7f);
			cmale.transform.localEulerAngles = new Vector3(0,-90,0);
			cfemale.transform.position = new Vector3(963.99f,20.77f, 969.7f);
			cfemale.transform.localEulerAngles = new Vector3(0,-90,0);
			level1.SetActive(true);
		}
		if(levelselection.lvl2)
		{
			this.transform.position = new Vector3(872.49f,20.11698f, 1066.70f);
			this.transform.localEulerAngles = new Vector3(0,180,0);
			cmale.transform.position = new Vector3(876.7567f,20.16573f, 1071.73f);
			cmale.transform.localEulerAngles = new Vector3(0,-146.047f,0);
			cfemale.transform.position = new Vector3(876.7567f,20.16573f, 1071.73f);
			cfemale.transform.localEulerAngles = new Vector3(0,-146.047f,0);
			level2.SetActive(true);
		}
		if(levelselection.lvl3)
		{
			this.transform.position = new Vector3(1067.48f,20.10708f, 1009.22f);
			this.transform.localEulerAngles = new Vector3(0,180,0);
			cmale.transform.position = new Vector3(1073.54f,20.93f, 1015.28f);
			cmale.transform.localEulerAngles = new Vector3(0,-146.047f,0);
			cfemale.transform.position = new Vector3(1073.54f,20.93f, 1015.28f);
			cfemale.transform.localEulerAngles = new Vector3(0,-146.047f,0);
			level3.SetActive(true);
		}
		if(levelselection.lvl4)
		{
			this.transform.position = new Vector3(751.49f,20.10708f, 1170.98f);
			this.transform.localEulerAngles = new Vector3(0,-90,0);
			cmale.transform.position = new Vector3(758.6986f,20.1826f, 1164.062f);
			cmale.transform.localEulerAngles = new Vector3(0,-53.094f,0);
			cfemale.transform.position = new Vector3(758.6986f,20.1826f, 1164.062f);
			cfemale.transform.localEulerAngles = new Vector3(0,-53.094f,0);
			level4.SetActive(true);
		}
		if(levelselection.lvl5)
		{
			this.transform.position = new Vector3(899.45f,20.10708f, 882.15f);
			this.transform.localEulerAngles = new Vector3(0,-125.152f,0);
			cmale.transform.position = new Vector3(903.91f,20.93f, 878.22f);
			cmale.transform.localEulerAngles = new Vector3(0,-56.443f,0);
			cfemale.transform.position = new Vector3(903.91f,20.93f, 878.22f);
			cfemale.transform.localEulerAngles = new Vector3(0,-56.443f,0);
			level5.SetActive(true);
		}
		if(levelselection.lvl6)
		{
			this.transform.position = new Vector3(1003.04f,20.10708f, 1045.82f);
			this.transform.localEulerAngles = new Vector3(0,180f,0);
			cmale.transform.position = new Vector3(1009.57f,20.93f, 1050.42f);
			cmale.transform.localEulerAngles = new Vector3(0,-137.706f,0);
			cfemale.transform.position = new Vector3(1009.57f,20.93f, 1050.42f);
			cfemale.transform.localEulerAngles = new Vector3(0,-137.706f,0);
			level6.SetActive(true);
		}
		if(levelselection.lvl7)
		{
			this.transform.position = new Vector3(1089.54f,20.10708f, 1220.052f);
			this.transform.localEulerAngles = new Vector3(0,-139.346f,0);
			cmale.transform.position = new Vector3(1112.65f,20.93f, 1208.42f);
			cmale.transform.localEulerAngles = new Vector3(0,-41.17f,0);
			cfemale.transform.position = new Vector3(1112.65f,20.93f, 1208.42f); 
			cfemale.transform.localEulerAngles = new Vector3(0,-41.17f,0);
			level7.SetActive(true);
		}
		if(levelselection.lvl8)
		{
			this.transform.position = new Vector3(1127.28f,20.10708f, 1017.30f);
			this.transform.localEulerAngles = new Vector3(0,90,0);
			cmale.transform.position = new Vector3(1125.72f,20.93f, 1021.27f);
			cmale.transform.localEulerAngles = new Vector3(0,-226.116f,0);
			cfemale.transform.position = new Vector3(1125.72f,20.93f, 1021.27f);
			cfemale.transform.localEulerAngles = new Vector3(0,-226.116f,0);
			level8.SetActive(true);
		}
		if(levelselection.lvl9)
		{
			this.transform.position = new Vector3(963.46f,20.15777f, 743.73f);
			this.transform.localEulerAngles = new Vector3(0,0,0);
			cmale.transform.position = new Vector3(958.69f,20.93f, 741.83f);
			cmale.transform.localEulerAngles = new Vector3(0,-310.716f,0);
			cfemale.transform.position = new Vector3(958.69f,20.93f, 741.83f);
			cfemale.transform.localEulerAngles = new Vector3(0,-310.716f,0);
			level9.SetActive(true);
		}
		if(levelselection.lvl10)
		{
			this.transform.position = new Vector3(961.84f,20.16573f, 961.3941f);
			this.transform.localEulerAngles = new Vector3(0,0,0);
			cmale.transform.position = new Vector3(964.999f,20.93f, 967.551f);
			cmale.transform.localEulerAngles = new Vector3(0,-154.161f,0);
			cfemale.transform.position = new Vector3(964.999f,20.93f, 967.551f);
			cfemale.transform.localEulerAngles = new Vector3(0,-154.161f,0);
			level10.SetActive(true);
		}
		if(levelselection.lvl11)
		{
			this.transform.position = new Vector3(1014.68f,20.12698f, 1140.21f);
			this.transform.localEulerAngles = new Vector3(0,180,0);
			cmale.transform.position = new Vector3(1008.771f,20.93f, 1137.292f);
			cmale.transform.localEulerAngles = new Vector3(0,27.024f,0);
			cfemale.transform.position = new Vector3(1008.771f,20.93f, 1137.292f);
			cfemale.transform.localEulerAngles = new Vector3(0,27.024f,0);
			level11.SetActive(true);
		}
		if(levelselection.lvl12)
		{
			this.transform.position = new Vector3(1202.06f,20.10708f, 1108.168f);
			this.transform.localEulerAngles = new Vector3(0,-90,0);
			cmale.transform.position = new Vector3(1193.654f,20.93f, 1104.841f);
			cmale.transform.localEulerAngles = new Vector3(0,41.831f,0);
			cfemale.transform.position = new Vector3(1193.654f,20.93f, 1104.841f);
			cfemale.transform.localEulerAngles = new Vector3(0,41.831f,0);
			level12.SetActive(true);
		}
		if(levelselection.lvl13)
		{
			this.transform.position = new Vector3(840.48f,20.10708f, 1155.378f);
			this.transform.localEulerAngles = new Vector3(0,180,0);
			cmale.transform.position = new Vector3(835.5013f,20.93f, 1158.184f);
			cmale.transform.localEulerAngles = new Vector3(0,123.437f,0);
			cfemale.transform.position = new Vector3(835.5013f,20.93f, 1158.184f);
			cfemale.transform.localEulerAngles = new Vector3(0,123.437f,0);
			level13.SetActive(true);
		}
		if(levelselection.lvl14)
		{
			this.transform.position = new Vector3(1033.79f,20.16573f, 901.66f);
			this.transform.localEulerAngles = new Vector3(0,0,0);
			cmale.transform.position = new Vector3(1040.913f,20.93f, 896.9489f);
			cmale.transform.localEulerAngles = new Vector3(0,-43.154f,0);
			cfemale.transform.position = new Vector3(1040.913f,20.93f, 896.9489f);
			cfemale.transform.localEulerAngles = new Vector3(0,-43.154f,0);
			level14.SetActive(true);
		}
		if(levelselection.lvl15)
		{
			this.transform.position = new Vector3(1089.54f,20.10708f, 1220.052f);
			this.transform.localEulerAngles = new Vector3(0,-139.346f,0);
			cmale.transform.position = new Vector3(1112.65f,20.93f, 1208.42f);
			cmale.transform.localEulerAngles = new Vector3(0,-41.17f,0);
			cfemale.transform.position = new Vector3(1112.65f,20.93f, 1208.42f);
			cfemale.transform.localEulerAngles = new Vector3(0,-41.17f,0);
			level15.SetActive(true);
		}
		if(levelselection.lvl16)
		{
			this.transform.position = new Vector3(1048.17f,20.10708f, 637.3998f);
			this.transform.localEulerAngles = new Vector3(0,0,0);
			cmale.transform.position = new Vector3(1039.28f,20.93f, 636.9473f);
			cmale.transform.localEulerAngles = new Vector3(0,90.23901f,0);
			cfemale.transform.position = new Vector3(1039.28f,20.93f,636.9473f);
			cfemale.transform.localEulerAngles = new Vector3(0,90.23901f,0);
			level16.SetActive(true);
		}
		if(levelselection.lvl17)
		{
			this.transform.position = new Vector3(932.64f,20.16573f, 1153.71f);
			this.transform.localEulerAngles = new Vector3(0,180,0);
			cmale.transform.position = new Vector3(941.45f,20.93f, 1151.22f);
			cmale.transform.localEulerAngles = new Vector3(0,-74.75101f,0);
			cfemale.transform.position = new Vector3(941.45f,20.93f, 1151.22f);
			cfemale.transform.localEulerAngles = new Vector3(0,-74.75101f,0);
			level17.SetActive(true);
		}
		if(levelselection.lvl18)
		{
			this.transform.position = new Vector3(908.59f,20.10708f, 891.19f);
			this.transform.localEulerAngles = new Vector3(0,180,0);
			cmale.transform.position = new Vector3(914.43f,20.93f, 883.11f);
			cmale.transform.localEulerAngles = new Vector3(0,-117.162f,0);
			cfemale.transform.position = new Vector3(914.43f,20.93f, 883.11f);
			cfemale.transform.localEulerAngles = new Vector3(0,-117.162f,0);
			level18.SetActive(true);
		}
		if(levelselection.lvl19)
		{
			this.transform.position = new Vector3(866.10f,20.15642f, 1065.06f);
			this.transform.localEulerAngles = new Vector3(0,90,0);
			cmale.transform.position = new Vector3(870.65f,20.13f, 1070.16f);
			cmale.transform.localEulerAngles = new Vector3(0,-117.162f,0);
			cfemale.transform.position = new Vector3(870.65f,20.13f, 1070.16f);
			cfemale.transform.localEulerAngles = new Vector3(0,-117.162f,0);
			level19.SetActive(true);
		}
		if(levelselection.lvl20)
		{
			this.transform.position = new Vector3(1014.32f,20.16573f, 1044.62f);
			this.transform.localEulerAngles = new Vector3(0,90,0);
			cmale.transform.position = new Vector3(1015.17f,20.93f, 1050.63f);
			cmale.transform.localEulerAngles = new Vector3(0,-213.339f,0);
			cfemale.transform.position = new Vector3(1015.17f,20.93f, 1050.63f);
			cfemale.transform.localEulerAngles = new Vector3(0,-213.339f,0);
			level20.SetActive(true);
		}

		// Shows 0 at start. After the first event the label shows runscore.
		checkpoint.text = points.ToString ();
	}


	void Update ()
	{
		// Fires on every frame while either flag holds, until the scene changes.
		if(fail || complete)
		{
			SceneManager.LoadScene ("failcomplete");
		}
		// Adds 0.5 per frame, so the refill rate follows frame rate; at 60 fps health rises about
		// 30 per second, clamped at 100.
		if(healthincrement)
		{
			healthbar.health += 0.5f;
			if(healthbar.health >= 100)
			{
				healthbar.health = 100;
			}
		}
		// Stores 1 under "l1" to "l20" for whichever level root is active once complete is true.
		if(level1.activeInHierarchy && complete){PlayerPrefs.SetInt ("l1",1);}
		if(level2.activeInHierarchy && complete){PlayerPrefs.SetInt ("l2",1);}
		if(level3.activeInHierarchy && complete){PlayerPrefs.SetInt ("l3",1);}
		if(level4.activeInHierarchy && complete){PlayerPrefs.SetInt ("l4",1);}
		if(level5.activeInHierarchy && complete){PlayerPrefs.SetInt ("l5",1);}
		if(level6.activeInHierarchy && complete){PlayerPrefs.SetInt ("l6",1);}
		if(level7.activeInHierarchy && complete){PlayerPrefs.SetInt ("l7",1);}
		if(level8.activeInHierarchy && complete){PlayerPrefs.SetInt ("l8",1);}
		if(level9.activeInHierarchy && complete){PlayerPrefs.SetInt ("l9",1);}
		if(level10.activeInHierarchy && complete){PlayerPrefs.SetInt ("l10",1);}
		if(level11.activeInHierarchy && complete){PlayerPrefs.SetInt ("l11",1);}
		if(level12.activeInHierarchy && complete){PlayerPrefs.SetInt ("l12",1);}
		if(level13.activeInHierarchy && complete){PlayerPrefs.SetInt ("l13",1);}
		if(level14.activeInHierarchy && complete){PlayerPrefs.SetInt ("l14",1);}
		if(level15.activeInHierarchy && complete){PlayerPrefs.SetInt ("l15",1);}
		if(level16.activeInHierarchy && complete){PlayerPrefs.SetInt ("l16",1);}
		if(level17.activeInHierarchy && complete){PlayerPrefs.SetInt ("l17",1);}
		if(level18.activeInHierarchy && complete){PlayerPrefs.SetInt ("l18",1);}
		if(level19.activeInHierarchy && complete){PlayerPrefs.SetInt ("l19",1);}
		if(level20.activeInHierarchy && complete){PlayerPrefs.SetInt ("l20",1);}

		// Applies one scoring event exactly once, then clears the flag. Example: a stored
		// highscore of 300 and points of -100 store 200, and runscore drops by 100.
		if(pointsupdate)
		{
			runscore += points;
			checkpoint.text = runscore.ToString ();
			highscore = points + PlayerPrefs.GetFloat ("highscore");
			PlayerPrefs.SetFloat("highscore",highscore);
			pointsupdate = false;
		}
		// Reached, for example, by five -100 speeding fines from 0, or one -500 police fine from
		// 0. The alert shows at once; fail is set 3 seconds later by failcall.
		if(runscore<=-500)
		{
				pointsalert.SetActive (true);
				StartCoroutine ("failcall");
		}
		// stay.alert is raised elsewhere and cleared here, so each alert shows rulebreak and
		// starts failcall once.
		if(stay.alert)
		{
			rulebreak.SetActive (true);
			StartCoroutine ("failcall");
			stay.alert = false;
		}
	}

	void OnCollisionEnter (Collision col)
	{
		// Hitting a "boundery" object freezes this body by making it kinematic, shows the mirror
		// object and fails the run 3 seconds later.
		if(col.gameObject.tag == "boundery")
		{
			mirror.SetActive (true);
			GetComponent<Rigidbody>().isKinematic = true;
			StartCoroutine ("failcall");
		}
		// policeend lets only the first traffic crash start the police sequence. Later crashes are
		// ignored for the rest of the run.
		if(!policeend)
		{
			// Both the hit traffic car and this body become kinematic so they stay where they met;
			// the driving UI and pause button are hidden so control cannot resume, and
			// policescenecall takes over after 2 seconds.
			if(col.gameObject.tag == "TrafficCar")
			{
				policeend = true;
				col.gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
				sitmale.SetActive (false);
				sitfemale.SetActive (false);
				rcccanvas.SetActive (false);
				playercanvas.SetActive (false);
				rcccanvas.SetActive (false);
				pausebtn.SetActive (false);
				GetComponent<Rigidbody>().isKinematic = true;
				policesound.SetActive (true);
				mirror.SetActive (true);
				StartCoroutine ("policescenecall");
			}
		}
	}

	void OnTriggerEnter(Collider col) 
	{
		if(col.gameObject.tag == "fuelfill")
		{
			healthincrement = true;
		}
		// Red and yellow exclude each other: each sets its flag only if the other is still false,
		// so the first one entered decides. For example, entering "red" sets Lostpointsignal, a
		// later "yellow" is ignored, and leaving "signalplace" scores -150. Skipped while
		// pointscall blocks checks for 1 second after a signal result.
		if(!pointscall)
		{
			if(!Getpointsignal && col.gameObject.tag == "red")
			{
				Lostpointsignal = true;
			}
			if(!Lostpointsignal && col.gameObject.tag == "yellow")
			{
				Getpointsignal = true;
			}
		}
		// "path" triggers are destroyed on first contact, so each fires only once per run.
		if(col.gameObject.tag == "path")
		{
			Destroy (col.gameObject);
		}
	}


	/// <summary>
	/// Runs each physics step while inside a trigger, unless pointslimitcall blocks checks. Above
	/// the limit the zone is retagged "Untagged…" so later stays no longer match, -100 is staged
	/// once and Getpointslimit is cleared so leaving gives no bonus. Below the limit Getpointslimit
	/// is set. At exactly the limit, such as speed 50 in "limit50", neither branch runs.
	/// </summary>
	void OnTriggerStay(Collider col) 
	{
		if(!pointslimitcall)
		{
			if(col.gameObject.tag == "limit50")
			{
				limitzone = col.gameObject;
				if(RCC_CarControllerV3.myspeed > 50)
				{
						limitzone.gameObject.tag = "Untaggedlimit50"; Lostpointslimit = true;Getpointslimit = false;
						if(Lostpointslimit)
						{
							StartCoroutine ("taglimitnumberscall");
							notpark=true;
							Ntxt100.SetActive (true);
							points = -100;
							pointsupdate = true;
							Lostpointslimit = false;
						}
				}
				else if(RCC_CarControllerV3.myspeed < 50 && !Lostpointslimit){ Getpointslimit = true;}
			}
			// Same rule as "limit50" with a threshold of 65.
			if(col.gameObject.tag == "limit65")
			{
				limitzone = col.gameObject;
				if(RCC_CarControllerV3.myspeed > 65)
				{
						limitzone.gameObject.tag = "Untaggedlimit65"; Lostpointslimit = true;Getpointslimit = false;
						if(Lostpointslimit)
						{
							StartCoroutine ("taglimitnumberscall");
							notpark=true;
							Ntxt100.SetActive (true);
							points = -100;
							pointsupdate = true;
							Lostpointslimit = false;
						}
				}
				else if(RCC_CarControllerV3.myspeed < 65 && !Lostpointslimit){ Getpointslimit = true;}
			}
			// Same rule as "limit50" with a threshold of 30.
			if(col.gameObject.tag == "limit30")
			{
				limitzone = col.gameObject;
				if(RCC_CarControllerV3.myspeed > 30)
				{
						limitzone.gameObject.tag = "Untaggedlimit30"; Lostpointslimit = true;Getpointslimit = false;
						if(Lostpointslimit)
						{
							StartCoroutine ("taglimitnumberscall");
							notpark=true;
							Ntxt100.SetActive (true);
							points = -100;
							pointsupdate = true;
							Lostpointslimit = false;
						}
				}
				else if(RCC_CarControllerV3.myspeed < 30 && !Lostpointslimit){ Getpointslimit = true;}
			}
		}
	}

	void OnTriggerExit(Collider col) 
	{
		if(col.gameObject.tag == "fuelfill")
		{
			healthincrement = false;
		}
		// Leaving the signal area settles the result chosen on entry: -150 after red, +150 after
		// yellow, nothing if neither was entered. pointscall blocks new red or yellow checks until
		// numberscall clears it 1 second later.
		if(col.gameObject.tag == "signalplace")
		{
			StartCoroutine ("numberscall");
			pointscall = true;
			if(Lostpointsignal)
			{
				notpark=true;
				points = -150;
				Ntxt150.SetActive (true);
				pointsupdate = true;
				Lostpointsignal = false;
			}
			if(Getpointsignal)
			{
				Ptxt150.SetActive (true);
				points = 150;pointsupdate = true;Getpointsignal = false;}
		}
		// A zone still carrying "limit50" on exit was crossed without a fine, so a +100 bonus
		// follows if Getpointslimit was set while under the limit. The zone is retagged at once so
		// it cannot score again, and tag50call puts the tag back after 10.5 seconds; limit checks
		// stay off for 1.5 seconds.
		if(col.gameObject.tag == "limit50")
		{
			col.gameObject.tag = "Untaggedlimit50";
			StartCoroutine ("tag50call", col.gameObject);
			pointslimitcall = true;
			StartCoroutine ("numberlimitcall");
			if(Getpointslimit)
			{
				points = 100;
				Ptxt100.SetActive (true);
				pointsupdate = true;Getpointslimit = false;
			}
		}
		// Same exit handling for the 65 zone.
		if(col.gameObject.tag == "limit65")
		{
			col.gameObject.tag = "Untaggedlimit65";
			StartCoroutine ("tag65call", col.gameObject);
			pointslimitcall = true;
			StartCoroutine ("numberlimitcall");
			if(Getpointslimit)
			{
				points = 100;
				Ptxt100.SetActive (true);
				pointsupdate = true;Getpointslimit = false;
			}
		}
		// Same exit handling for the 30 zone.
		if(col.gameObject.tag == "limit30")
		{
			col.gameObject.tag = "Untaggedlimit30";
			StartCoroutine ("tag30call", col.gameObject);
			pointslimitcall = true;
			StartCoroutine ("numberlimitcall");
			if(Getpointslimit)
			{
				points = 100;
				Ptxt100.SetActive (true);
				pointsupdate = true;Getpointslimit = false;
			}
		}
		// Matches zones retagged by a fine in OnTriggerStay and also zones retagged a few lines
		// above in this same call; each match starts a 10.5-second timer that restores the
		// original tag.
		if(col.gameObject.tag == "Untaggedlimit50")
		{
			StartCoroutine ("tag50call", col.gameObject);
		}
		if(col.gameObject.tag == "Untaggedlimit65")
		{
			StartCoroutine ("tag65call", col.gameObject);
		}
		if(col.gameObject.tag == "Untaggedlimit30")
		{
			StartCoroutine ("tag30call", col.gameObject);
		}
	}

	/// <summary>
	/// Reloads the current scene by build index; Start then clears the static state and sets the
	/// time scale back to 1.
	/// </summary>
	public void restart()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	/// <summary>
	/// Undoes pause: time runs at full speed again and the pause panel is hidden.
	/// </summary>
	public void resume()
	{
		Time.timeScale = 1;
		pausepanel.SetActive (false);
	}

	/// <summary>
	/// Shows again the banner that Start hid.
	/// </summary>
	public void home()
	{
		SceneManager.LoadScene ("Loading");
		AdsManager.Instance.ShowFacebookBanner();
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so while paused at 0.01 these 3 seconds take about 300
	/// real seconds.
	/// </summary>
	IEnumerator failcall()
	{
		yield return new WaitForSeconds (3f);
		fail = true;
	}

	/// <summary>
	/// Hides the -100 popup 2 seconds after a speeding fine.
	/// </summary>
	IEnumerator taglimitnumberscall()
	{
		yield return new WaitForSeconds (2f);
		Ntxt100.SetActive(false);
	}

	/// <summary>
	/// Shows the police car for the chosen character and swaps away from the driving camera.
	/// policeend is set before this coroutine starts, so the -500 fine is staged. From a runscore
	/// of 0 that reaches -500 and Update also starts failcall; from 300 it gives -200 and only
	/// policefailcall ends the run, 5 seconds later.
	/// </summary>
	IEnumerator policescenecall()
	{
		yield return new WaitForSeconds (2f);
		if(characterselection.male){malepolicecar.SetActive(true);}
		if(characterselection.female){femalepolicecar.SetActive(true);}
		rcccam.SetActive (false);mirror.SetActive(false);
		finetxt.SetActive (true);
		if(policeend)
		{
			Ntxt200.SetActive (true);
			points = -500;
			pointsupdate = true;
		}
		StartCoroutine ("policefailcall");
	}

	IEnumerator policefailcall()
	{
		yield return new WaitForSeconds (5f);
		Ntxt200.SetActive (false);
		fail = true;
	}

	/// <summary>
	/// After 1.5 seconds hides both 100-point popups and lets OnTriggerStay judge limit zones
	/// again.
	/// </summary>
	IEnumerator numberlimitcall()
	{
		yield return new WaitForSeconds (1.5f);
		Ptxt100.SetActive (false);Ntxt100.SetActive (false);pointslimitcall = false;
	}

	/// <summary>
	/// Puts the "limit50" tag back after 10.5 seconds so the same zone can be judged on a later
	/// pass.
	/// </summary>
	IEnumerator tag50call(GameObject zone)
	{
		yield return new WaitForSeconds (10.5f);
		zone.tag = "limit50";
	}
	/// <summary>
	/// Same delayed restore for the 65 zone.
	/// </summary>
	IEnumerator tag65call(GameObject zone)
	{
		yield return new WaitForSeconds (10.5f);
		zone.tag = "limit65";
	}
	/// <summary>
	/// Same delayed restore for the 30 zone.
	/// </summary>
	IEnumerator tag30call(GameObject zone)
	{
		yield return new WaitForSeconds (10.5f);
		zone.tag = "limit30";
	}

	IEnumerator alertoffcall()
	{
		yield return new WaitForSeconds (1f);
		rulebreak.SetActive (false);
	}
	/// <summary>
	/// After 1 second hides both 150-point popups and lets red and yellow triggers be judged again.
	/// </summary>
	IEnumerator numberscall()
	{
		yield return new WaitForSeconds (1f);
		Ptxt150.SetActive (false);
		Ntxt150.SetActive (false);pointscall = false;
	}

	/// <summary>
	/// Each of the three steering-mode methods shows one of bbtn, sbtn and tbtn and sets RCC's two
	/// steering flags; this one turns on accelerometer steering.
	/// </summary>
	public void tilt()
	{
		bbtn.SetActive(false);
		sbtn.SetActive(false);
		tbtn.SetActive(true);
		RCC_Settings.Instance.useAccelerometerForSteering = true;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
	}

	/// <summary>
	/// Both steering flags are turned off, which leaves on-screen button steering.
	/// </summary>
	public void uibtn()
	{
		bbtn.SetActive(true);
		sbtn.SetActive(false);
		tbtn.SetActive(false);
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
	}

	/// <summary>
	/// Turns on the on-screen steering wheel and turns off accelerometer steering.
	/// </summary>
	public void steering()
	{
		bbtn.SetActive(false);
		sbtn.SetActive(true);
		tbtn.SetActive(false);
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
	}



	/// <summary>
	/// Time runs at 1% instead of stopping, so physics and coroutine timers still advance, 100
	/// times slower, until resume.
	/// </summary>
	public void pause()
	{
		Time.timeScale = 0.01f;
		pausepanel.SetActive (true);
	}

	/// <summary>
	/// Compares for exact 0 and 1, so any other volume, such as 0.5, matches neither branch and
	/// nothing changes.
	/// </summary>
	public void ToggleMusic()
	{
		if( AudioListener.volume == 0)
		{
			AudioListener.volume = 1;
			sound.SetActive (true);
			mute.SetActive (false);
		}
		else if( AudioListener.volume == 1)
		{
			AudioListener.volume = 0;
			mute.SetActive (true);
			sound.SetActive (false);
		}
	}


}
