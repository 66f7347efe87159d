/*
 * Drives the runner. FixedUpdate turns mouse or touch input into run, jump or slide,
 * OnTriggerEnter handles hitting an object named "tot", and OnGUI shows a start menu while menu is
 * empty and a score display otherwise. kurzleben blocks death for 1.3 s after start and after each
 * death, and Timer counts play time and feeds the stored record.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class stickman : MonoBehaviour{
	public float distToGround;
    public int kurzleben = 1;
    public int springsperre;
	public float Timer;
	public Transform blood;
	public AudioClip impact;
    public string menu = "";
	public Texture2D textureToDisplay1;
	public Texture2D textureToDisplay2;

    public IEnumerator Start () {
        
		animation["Armature|run"].speed = 0.9f;
	
	    distToGround = collider.bounds.extents.y;
		
		// kurzleben stays 1 until this wait ends, so hits during the first 1.3 s don't count.
		yield return new WaitForSeconds (1.3f);
		kurzleben = 0;
    }

	public void Update () {
	}
	
	public bool IsGrounded() {
        // Casts 0.1 beyond the collider's half height, so it reports ground only when something
        // lies just under the body.
        return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
    }
	
	public void FixedUpdate () {
        int zaehler = 0;
			
		foreach (Touch t in Input.touches)
        {
            if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) zaehler++;
        }
        
        // Input is ignored while two or more touches are active.
        if(zaehler < 2)
        {
        	// springsperre is recomputed each step from height: 1 at local y ≥ 0.59, else 0. It
        	// picks the animation and gates jump.
        	if(transform.localPosition.y >= 0.59f) springsperre = 1; else springsperre = 0;
			if(springsperre == 0) animation.Play("Armature|run");
			if(springsperre == 1) animation.Play("Armature|jump");
		
			// Holding the primary button on the right half of the screen jumps. On the left half
			// it tilts the body −85° about x and plays the slide, and releasing the button resets
			// the rotation.
			if (Input.GetMouseButton(0)) 
			{
				if(Input.mousePosition.x > Screen.width / 2)
				{
					transform.eulerAngles = new Vector3(0, 0, 0);
					jump();
				}
			}
        
			if (Input.GetMouseButton(0)) 
			{
				if(Input.mousePosition.x < Screen.width / 2)
				{
					transform.eulerAngles = new Vector3(-85, 0, 0);
					animation.Play("Armature|slide");
				}
			}
			else transform.eulerAngles = new Vector3(0, 0, 0);
		}
}


	public IEnumerator OnTriggerEnter (Collider other) {
		
		 if (other.transform.name == "tot" && kurzleben == 0) {
			 	print ("tot");
			 	kurzleben = 1;
			 	audio.PlayOneShot(impact, 0.2f);
			 	// The record is updated only when this run's Timer beats it, and the float is
			 	// truncated when stored.
			 	if(PlayerPrefs.GetInt("Player Score") < Timer) PlayerPrefs.SetInt("Player Score", (int)Timer);
				blood.active = true;
			 	yield return new WaitForSeconds (0.3f);
                 Timer = 0;
                 // Clearing menu brings back the start menu, whose branch sets timeScale to 0.
                 // WaitForSeconds runs on scaled time, so the next wait ends only after Play is
                 // pressed.
                 menu = "";
				yield return new WaitForSeconds (1.3f);
			 	kurzleben = 0;
				main.ads = 3;
		 }
	}
	 
	public void jump () {
		if(springsperre == 0)
		{
			Vector3 position = transform.localPosition;
			position.y = 0.58f;
			transform.localPosition = position;
			Vector3 velocity = transform.rigidbody.velocity;
			velocity.y = 30.5f;
			transform.rigidbody.velocity = velocity;
			// This sets gravity for every rigidbody, not just this one, so the fall after the 30.5
			// upward velocity is fast.
			Physics.gravity = new Vector3(0, -197, 0);
		}
		springsperre = 1;
	}

	public void OnGUI()
    {
		GUIStyle centeredStyle = new GUIStyle(GUI.skin.button);
        if(menu == "")
        {
        	Time.timeScale = 0;
        	// Font size is 6% of the mean screen side, integer-divided first: 1920×1080 gives
        	// (3000 / 2) × 0.06 = 90.
        	centeredStyle.fontSize = Mathf.RoundToInt((Screen.width + Screen.height) / 2 * 0.06f);
           	if (GUI.Button (new Rect (Screen.width / 2 - 150, Screen.height / 4 - 35, 300, 70), "Play", centeredStyle)) 
           	{
				   menu = "play";
				   blood.active = false;
			}
           	if (GUI.Button (new Rect (Screen.width / 2 - 150, Screen.height / 4 * 2 - 35, 300, 70), "Rate", centeredStyle)) 
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.altevia.bloodyrun");
            
			centeredStyle.normal.background = null;
			GUI.color = Color.white;
			GUI.Label (new Rect (Screen.width / 2 - Screen.width / 4, Screen.height / 4 * 3 - 35, Screen.width / 2, 70), "Record: " + PlayerPrefs.GetInt("Player Score"), centeredStyle);  
		}
		else
		{
			Time.timeScale = 1;
			// OnGUI runs several times per frame, so counting only Repaint events adds deltaTime
			// once per frame.
			if (Event.current.type == EventType.Repaint) Timer += Time.deltaTime;
			
			centeredStyle.normal.background = null;
			GUI.color = Color.black;
			centeredStyle.fontSize = Mathf.RoundToInt((Screen.width + Screen.height) / 2 * 0.06f);
			GUI.Label (new Rect (Screen.width / 20, Screen.height / 8 - 35, Screen.width / 3, Screen.height / 10),"Score: " + Mathf.Round (Timer), centeredStyle);  
			// Both textures are drawn at half opacity near the bottom-left and bottom-right
			// corners.
			GUI.color = new Color(1,1,1, 0.5f);
			GUI.Label (new Rect (Screen.width / 20, Screen.height / 10 * 8, Screen.width / 10, Screen.width / 10), textureToDisplay1);
			GUI.Label (new Rect (Screen.width / 20 * 17.3f, Screen.height / 10 * 8, Screen.width / 10, Screen.width / 10), textureToDisplay2);
		}
	}
}
