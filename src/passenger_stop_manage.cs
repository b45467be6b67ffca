/*
 * Runs the pick-up and drop-off cycle of a bus level. Start reads "selectedbus" from PlayerPrefs
 * to activate one of three buses and to choose its entrance and exit points. Each frame, Update
 * reads the level from "load" to set the drop-off target, then checks whether all four wheels of a
 * bus rest on the stand or on stop1. On the stand, the bus is frozen and boarding starts.
 * OnTriggerEnter counts each boarding and releases the bus toward stop1. On stop1, waitonstop lets
 * passengers off, then either completes the level or points the GPS arrow at the next stand. The
 * static flags isexit and timeleft.islevelfailed are shared with the timer, which stops counting
 * down while islevelfailed is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class passenger_stop_manage : MonoBehaviour
{
	/// <summary>
	/// Passengers that board at this stand and leave at stop1, compared with passcount on boarding
	/// and with passengerexitcounter on exit.
	/// </summary>
	public int noofpassengers;

	public static int passcount; // passengers count enter into bus

	public GameObject PassengerStands;

	public GameObject Bus2;

	public GameObject Bus;

	public GameObject Bus3;

	public GameObject passengeronstop;

	public GameObject passengertoexit;

	/// <summary>
	/// Set to 1 on each boarding and back to 0 on each exit.
	/// </summary>
	public static int issit;

	/// <summary>
	/// mywc to mywc4 are the wheels checked for Bus in the first block of Update.
	/// </summary>
	public WheelCollider mywc;

	public WheelCollider mywc2;

	public WheelCollider mywc3;

	public WheelCollider mywc4;

	public WheelCollider mywc5; // bus2.

	public WheelCollider mywc6; // Bus2

	public WheelCollider mywc7; // Bus2

	public WheelCollider mywc8; // BUs2

	public WheelCollider mywc9; // bus3

	public WheelCollider mywc10; // bus3 

	public WheelCollider mywc11; //bus3

	public WheelCollider mywc12; // bus3

	/// <summary>
	/// Replaced in Start by exitpoint1, exitpoint2 or exitpoint3 to match the bus; exiting
	/// passengers are spawned here.
	/// </summary>
	public GameObject exitpoint;

	public GameObject exitpoint1;

	public GameObject exitpoint2;

	public GameObject exitpoint3;

	Animator anim;

	Animator bus_door_anim;

	Animator bus2_door_anim;

	GameObject bus_Main_body;

	public GameObject bus_body;

	public GameObject stop1;

	FollowTarget passengerFollow;

	/// <summary>
	/// While true, the stop1 checks in Update skip starting another waitonstop, so one exit runs at
	/// a time.
	/// </summary>
	public static bool isexit;

	public GameObject stopstand;

	public GameObject entrancepoint; // trigger point 

	public GameObject entrancepoint1; // bus1

	public GameObject entrancepoint2; // bus2

	public GameObject entrancepoint3; // bus3

	public GameObject levelcompleteGUI;

	public GameObject levelFailedGUI;

	 public Text levelcompletetext;

	/// <summary>
	/// Exits at the current stop, reset whenever a bus sits on the stand.
	/// </summary>
	public static int passengerexitcounter = 0;

	/// <summary>
	/// Set every frame in Update from the level number.
	/// </summary>
	public int totalpassenger;

	/// <summary>
	/// Static total of drop-offs for the level; it survives scene loads, so it is zeroed when the
	/// level starts and on level completion.
	/// </summary>
	public static int passenger_done;

	public static bool islevelcompleted;

	/// <summary>
	/// Stand and passenger enabled once this stop's passengers have all left.
	/// </summary>
	public GameObject nextpassneger;

	public GameObject nextpassnegercharacter;

	public GameObject cureentstoppassneger;

	string busname;

	public GameObject BusStops;

	bool ISenter;

	private string level;

	void Start ()
	{

		// Any value other than the three bus names matches no branch, so the scene's active
		// objects stay as they are.
		busname = PlayerPrefs.GetString ("selectedbus");

		// Only bus1 also activates BusStops.
		if (busname.Equals ("bus1")) {
			ArrowGPS.target = stopstand;
			BusStops.SetActive (true);
			PassengerStands.SetActive (true);
			Bus2.SetActive (false);
			Bus3.SetActive (false);
			Bus.SetActive (true);
			entrancepoint = entrancepoint1;
			exitpoint = exitpoint1;
			
		}
		if (busname.Equals ("bus2")) {
			ArrowGPS.target = stopstand;
			PassengerStands.SetActive (true);
			Bus.SetActive (false);
			Bus3.SetActive (false);
			Bus2.SetActive (true);
			entrancepoint = entrancepoint2;
			exitpoint = exitpoint2;
		}
		if (busname.Equals ("bus3")) {
			ArrowGPS.target = stopstand;
			Bus.SetActive (false);
			Bus2.SetActive (false);
			Bus3.SetActive (true);
			entrancepoint = entrancepoint3;
			exitpoint = exitpoint3;
		}
		
		// These statics outlive the scene, so they are reset here at level start.
		islevelcompleted = false;
		isexit = false;
		passenger_done = 0;
		anim = GetComponent<Animator> ();
		passengerFollow = passengeronstop.GetComponent<FollowTarget> ();

	}


	void Update ()
	{


		// Level "1" gives 4, "2" gives 7, "3" gives 12, and "4" to "15" give 16; any other value
		// keeps the previous total.
		level = PlayerPrefs.GetString ("load");
		
		if (level.Equals ("1")) {
			
			totalpassenger = 4;
			
		}

		if (level.Equals ("2")) {

			totalpassenger = 7;
		}

		if (level.Equals ("3")) {

			totalpassenger = 12;
		}

		if (level.Equals ("4")) {

			totalpassenger = 16;
		}

		if (level.Equals ("5")) {

			totalpassenger = 16;
		}

		if (level.Equals ("6")) {

			totalpassenger = 16;
		}

		if (level.Equals ("7")) {


			totalpassenger = 16;
		}

		if (level.Equals ("8")) {


			totalpassenger = 16;
		}

		if (level.Equals ("9")) {


			totalpassenger = 16;
		}

		if (level.Equals ("10")) {


			totalpassenger = 16;
		}
		if (level.Equals ("11")) {


			totalpassenger = 16;
		}
		if (level.Equals ("12")) {


			totalpassenger = 16;
		}
		if (level.Equals ("13")) {


			totalpassenger = 16;
		}
		if (level.Equals ("14")) {


			totalpassenger = 16;
		}
		if (level.Equals ("15")) {


			totalpassenger = 16;
		}



		// starting detect stop bus :


		WheelHit wheelGroundhit, wheelGroundhit1, wheelGroundhit2, wheelGroundhit3;

		// GetGroundHit succeeds only while a wheel touches a collider, and all four wheels must
		// touch before their colliders are compared.
		if (this.mywc.GetGroundHit (out wheelGroundhit) && this.mywc2.GetGroundHit (out wheelGroundhit1) && this.mywc3.GetGroundHit (out wheelGroundhit2) && this.mywc4.GetGroundHit (out wheelGroundhit3)) {
			// All four wheels must be on the stand object itself, so a bus only half on the stand
			// does not count.
			if (wheelGroundhit.collider.gameObject == stopstand && wheelGroundhit1.collider.gameObject == stopstand && wheelGroundhit2.collider.gameObject == stopstand && wheelGroundhit3.collider.gameObject == stopstand && !isexit) {
				isexit = false;
				passcount = 0;
				passengerexitcounter = 0;
				// Stops the timeleft countdown while passengers board.
				timeleft.islevelfailed = true;

				stop1.SetActive (true);
				anim.enabled = true;
				passengerFollow.enabled = true;
				// A kinematic body holds the bus in place until boarding ends and the bus is
				// released.
				Bus.GetComponent<Rigidbody> ().isKinematic = true;
				Debug.Log ("stand");

			}
			// Reaching stop1 starts one drop-off; isexit keeps the following frames from starting
			// another.
			if (wheelGroundhit.collider.gameObject == stop1 && wheelGroundhit1.collider.gameObject == stop1 && wheelGroundhit2.collider.gameObject == stop1 && wheelGroundhit3.collider.gameObject == stop1 && !isexit) {
			
				isexit = true;
				Bus.GetComponent<Rigidbody> ().isKinematic = true;
				// stop bus for certain time
				timeleft.islevelfailed = true;

				// isexit stays true until this waitonstop has let its passenger off, so one
				// passenger leaves at a time and the next frame on stop1 starts the next one.
				StartCoroutine (waitonstop ());
				Debug.Log ("exit");
			}

		}

		WheelHit wheelHit, wheelHit1, wheelHit2, wheelHit3;

		// Same stand and stop1 checks for Bus2 through wheels mywc5 to mywc8.
		if (mywc5.GetGroundHit (out wheelHit) && mywc6.GetGroundHit (out wheelHit1) && mywc7.GetGroundHit (out wheelHit2) && mywc8.GetGroundHit (out wheelHit3)) {
			if (wheelHit.collider.gameObject == stopstand && wheelHit1.collider.gameObject == stopstand && wheelHit2.collider.gameObject == stopstand && wheelHit3.collider.gameObject == stopstand && !isexit) {
				isexit = false;
				passcount = 0;
				passengerexitcounter = 0;
				timeleft.islevelfailed = true;
				anim.enabled = true;
				stop1.SetActive (true);
				passengerFollow.enabled = true;
				Bus2.GetComponent<Rigidbody> ().isKinematic = true;
				Debug.Log ("stand");

			}
			if (wheelHit.collider.gameObject == stop1 && wheelHit1.collider.gameObject == stop1 && wheelHit2.collider.gameObject == stop1 && wheelHit3.collider.gameObject == stop1 && !isexit) {
				isexit = true;
				Bus2.GetComponent<Rigidbody> ().isKinematic = true; 
				Bus2.GetComponent<Rigidbody> ().isKinematic = true; 
				// stop bus for certain time
				timeleft.islevelfailed = true;
				StartCoroutine (waitonstop ());
				Debug.Log ("exit");
			}
			
		}

		WheelHit wheelHit9, wheelHit10, wheelHit11, wheelHit12;

		// Same checks for Bus3 through wheels mywc9 to mywc12.
		if (mywc9.GetGroundHit (out wheelHit9) && mywc10.GetGroundHit (out wheelHit10) && mywc11.GetGroundHit (out wheelHit11) && mywc12.GetGroundHit (out wheelHit12)) {
			if (wheelHit9.collider.gameObject == stopstand && wheelHit10.collider.gameObject == stopstand && wheelHit11.collider.gameObject == stopstand && wheelHit12.collider.gameObject == stopstand) {
				isexit = false;
				passcount = 0;
				passengerexitcounter = 0;
				timeleft.islevelfailed = true;
				anim.enabled = true;
				stop1.SetActive (true);
				passengerFollow.enabled = true;
				Bus3.GetComponent<Rigidbody> ().isKinematic = true;
				Debug.Log ("stand");

			}
			if (wheelHit9.collider.gameObject == stop1 && wheelHit10.collider.gameObject == stop1 && wheelHit11.collider.gameObject == stop1 && wheelHit12.collider.gameObject == stop1 && !isexit) {
				isexit = true;
				Bus2.GetComponent<Rigidbody> ().isKinematic = true; 
				Bus2.GetComponent<Rigidbody> ().isKinematic = true; 
				Bus3.GetComponent<Rigidbody> ().isKinematic = true; 
				// stop bus for certain time
				timeleft.islevelfailed = true;
				StartCoroutine (waitonstop ());
				Debug.Log ("exit");
			}
		}


	}



	/// <summary>
	/// Repeats the boarding steps of OnTriggerEnter.
	/// </summary>
	private void PassengerMovetoDoor ()
	{




		passcount++;

		Debug.Log ("passenger enter");




		issit = 1;

		passengeronstop.SetActive (false);


		stopstand.SetActive (false);



		isexit = false;




		// For example, with noofpassengers 4, the fourth boarding frees all three buses, aims the
		// arrow at stop1 and restarts the countdown.
		if (noofpassengers == passcount) {
			
			Bus.GetComponent<Rigidbody> ().isKinematic = false;
			Bus2.GetComponent<Rigidbody> ().isKinematic = false;
			Bus3.GetComponent<Rigidbody> ().isKinematic = false;

			ArrowGPS.target = stop1;
			timeleft.islevelfailed = false;
			ISenter = false;
			
		}


	}




	/// <summary>
	/// After one second, spawns one exiting passenger and counts it; the level ends when
	/// passenger_done reaches totalpassenger, otherwise the next stand opens once this stop's
	/// noofpassengers have left.
	/// </summary>
	private IEnumerator waitonstop ()
	{


		// WaitForSeconds uses scaled time, so this delay passes only while Time.timeScale is above
		// zero.
		yield return new WaitForSeconds (1f);
		

		Instantiate (passengertoexit, exitpoint.transform.position, exitpoint.transform.rotation);
		passengerexitcounter++;
		// Lets the countdown run again between exits.
		timeleft.islevelfailed = false;

		issit = 0;
		passenger_done++;
		Debug.Log ("" + passenger_done); 
		isexit = false; 

		// For example, on level 1 the fourth drop-off of the level ends it.
		if (passenger_done == totalpassenger && !timeleft.islevelfailed) {
			isexit = true;
			stop1.SetActive (false);
			AdmobAd.Instance ().LoadInterstitialAd (false);
			// This wait has to come before timeScale is set to 0, because a scaled wait started
			// after that would never finish.
			yield return new WaitForSeconds (0.1f);
			Time.timeScale = 0;
			AudioListener.pause = true;
			timeleft.islevelfailed = true;
			levelcompleteGUI.SetActive (true);
			// Cleared so that the next level starts counting from zero.
			passenger_done = 0;
		}

		else if (noofpassengers == passengerexitcounter) {
			// isexit stays true, so stop1 starts no more exits after this stop's passengers have
			// all left.
			isexit = true;
			stop1.SetActive (false);
			Bus.GetComponent<Rigidbody> ().isKinematic = false;
			Bus2.GetComponent<Rigidbody> ().isKinematic = false;
			Bus3.GetComponent<Rigidbody> ().isKinematic = false;
			// Enables the next stand and its passenger and hides the one at this stop.
			nextpassneger.SetActive (true);
			nextpassnegercharacter.SetActive (true);
			ArrowGPS.target = nextpassneger;
			cureentstoppassneger.SetActive (false);
		}


	}



	/// <summary>
	/// Each time the entrance point's collider enters this trigger, one passenger boards.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		
		// Taking passeneger into bus :
		if (other.gameObject == entrancepoint) {
			
			passcount++;
			
			Debug.Log ("passenger enter");
			
			
			
			
			issit = 1;
			
			// Hides the waiting passenger and the stand, so the bus cannot trigger a new boarding
			// there.
			passengeronstop.SetActive (false);
			
			
			stopstand.SetActive (false);
			
			
			
			isexit = false;
			
			
			
			
			if (noofpassengers == passcount) {
				
				Bus.GetComponent<Rigidbody> ().isKinematic = false;
				Bus2.GetComponent<Rigidbody> ().isKinematic = false;
				Bus3.GetComponent<Rigidbody> ().isKinematic = false;
				
				ArrowGPS.target = stop1;
				timeleft.islevelfailed = false;
				ISenter = false;
				
			}
			
		}
		
	} // end trigger
	
} // end class
