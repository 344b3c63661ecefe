/*
 * Runs the level-complete screen. On start it grades the finished run by its elapsed seconds, adds
 * the medal score and time bonus to the stored total in PlayerPrefs, and raises the stored
 * unlocked-level count. It then sizes each GUITexture to the current screen width and slides it in
 * from off-screen with iTween. Sizing goes through buttoncalculations, which writes shared fields
 * that the next pixelInset assignment reads, so each element's call and assignment must stay
 * paired. Update polls the sign-in flag and sends left clicks to MovementControl, and OnGUI shows
 * the medal and scores about two seconds after the screen first draws.
 */
using UnityEngine;
using System.Collections;
using System;

public class Levelcomplete : MonoBehaviour {

	private GUITexture background;
	private GUITexture rateUs;
	private GUITexture lboard;
	private GUITexture google;
	private GUITexture achiev,home,retry,lvlcompleteboard,lvlcombox,next,title,mgames,fb,lvltext,bronze,silver,gold,
	notSignedIn;
	public Texture2D GsignedIn;
	private GUITexture cyrerex;
	int nextlevel=0;
	/// <summary>
	/// Starting positions in viewport coordinates. Values outside 0 to 1 (x of 2 or -1, y of -1 or
	/// 2) keep each element off-screen until its tween moves it in.
	/// </summary>
	private Vector3 _inithomepos = new Vector3 (2, 0.8f, 1f);
	private Vector3 _initlboardpos = new Vector3 (28, 0.3f, 1f);
	private Vector3 _initachpos = new Vector3 (2f, 0.55f, 1f);
	private Vector3 _initgpos = new Vector3 (-1, 0.6f, 2f);
	private Vector3 _initfbpos = new Vector3 (-1f, 0.4f, 1f);
	private Vector3 _initretrypos = new Vector3 (0.22f, -1, 1f);
	private Vector3 _initnextpos = new Vector3 (0.42f, -1, 1f);
	private Vector3 _initmgamespos = new Vector3 (0.652f, -1, 1f);
	private Vector3 _initlvlcomplBoardpos = new Vector3 (0.1f, 2f, 0f);
	private Vector3 _initgoldpos = new Vector3 (2, 0.33f, 1f);
	private Vector3 _initsilverpos = new Vector3 (2, 0.33f, 1f);
	private Vector3 _initbronzepos = new Vector3 (2, 0.33f, 1f);

	/// <summary>
	/// Tween targets inside the viewport. The z value orders overlapping GUITextures.
	/// </summary>
	private Vector3 _backgroundpos = new Vector3 (-0.03f, 0, 0);
	private Vector3 _titlePos = new Vector3 (0.12f, 0.79f, 1f);
	private Vector3 _lvlconboxpos = new Vector3 (0.01f, 0.079f, 1f);
	private Vector3 _homepos = new Vector3 (0.88f, 0.75f, 1f);
	private Vector3 _retrypos = new Vector3 (0.22f, 0.22f, 1f);
	private Vector3 _mgamespos = new Vector3 (0.652f, 0.22f, 1f);
	private Vector3 _nextpos = new Vector3 (0.42f, 0.22f, 1f);
	private Vector3 _fbpos = new Vector3 (0.525f, 0.35f, 1f);
	private Vector3 _lvlcomplBoardpos = new Vector3 (0.1f, 0.15f, 0f);
	private Vector3 _lvltxtpos = new Vector3 (0.06f, 0.68f, 1f);
	private Vector3 _lboardpos = new Vector3 (0.28f, -0, 1f);
	private Vector3 _googlepos = new Vector3 (0.15f, 0.1f, 2f);
	private Vector3 _achpos = new Vector3 (0.15f , -0, 1f);
	private Vector3 _ratepos = new Vector3 (0.2f, 0.5f, 1f);
	private Vector3 _bronzepos = new Vector3 (0.6f, 0.48f, 1f);
	private Vector3 _silverpos = new Vector3 (0.6f, 0.48f, 1f);
	private Vector3 _goldpos = new Vector3 (0.6f, 0.48f, 1f);
	private Vector3 _cyrerexpos= new Vector3(0.75f, 0.05f, 2f);

	float zval;
	float xval;
	float xdashval;
	float ydashval;
	float buttonwidth;
	float buttonheight;
	float pageres;
	float minscreen;
	private bool draw2Stars;
	private bool draw3Stars;
	private bool draw1Stars;
	float  _totalSecs;
	int Score;
	/// <summary>
	/// Static, so the last graded score keeps its value across scene loads and can be read from
	/// other scripts.
	/// </summary>
	public static int levelscore;
	int timebonus;
	public string medalname;
	public static bool levelcomplete;
	public static int unlocklevel;
	public static int maxunlocked;
	private bool scoreDelay;
	private bool dispscore;
	public Font scoreFont;
	private GUIStyle textStyle = new GUIStyle ();
	private  bool rateUsclicked;
	private bool mgamesclicked;
	
	void  xfun(float buttonwidth,float buttonheight)
	{
		xval=(buttonwidth / buttonheight);
	}
	
	void  xdashfun(float buttonwidth,float  pageres, float minscreen)
	{
		xdashval = (buttonwidth * minscreen/ pageres) ;
	}
	
	void  ydashfun(float minscreen, float xdashval)
	{
		ydashval = ((minscreen)/ xdashval);
	}

	void zfun()
	{
		zval = xval * ydashval;
	}

	/// <summary>
	/// Sizes one texture against a 1280-wide layout. ydashval ends as 1280 / width and zval as 1280
	/// / height, because minscreen cancels out. Screen.width / ydashval and Screen.width / zval
	/// therefore scale both sides by Screen.width / 1280 and keep the aspect. Example: a 256x128
	/// inset on a 1920-wide screen gives ydashval 5, zval 10 and a 384x192 inset. The four calls
	/// must run in this order because each step reads fields the step before it wrote.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xfun (buttonwidth, buttonheight);
		xdashfun (buttonwidth, pageres, minscreen);
		ydashfun (minscreen, xdashval);
		zfun ();
	}

	void Start () 
	{
		levelcomplete = true;
		// Finishing level 3 gives nextlevel 3 and unlocklevel 4. nextlevel only advances when Next
		// is clicked.
		nextlevel=JControlledCar.currentlevel;
		unlocklevel = nextlevel;
		unlocklevel=unlocklevel+1;

		// Must run before the score write below, because it sets levelscore and timebonus.
		// Example: 45 seconds earns Silver, so 200 + 200 = 400 is added to the stored score.
		showRating ();

		PlayerPrefs.SetInt (gameEnum.Score, PlayerPrefs.GetInt (gameEnum.Score) + levelscore + timebonus);

		// Only ever raises the stored count, so replaying an earlier level keeps later levels
		// unlocked.
		if(unlocklevel>PlayerPrefs.GetInt(gameEnum.LevelsUnlocked))
		{
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,unlocklevel);
		}
		
		background =  GameObject.Find ("BG").guiTexture;
		// The background fills the whole screen, so it is stretched to the screen size instead of
		// using the computed scale.
		buttoncalculations (background.gameObject.guiTexture.pixelInset.width, background.gameObject.guiTexture.pixelInset.height, 1280, 480);
		background.pixelInset=new  Rect(0,0,Screen.width,Screen.height);

		lvlcompleteboard = GameObject.Find ("levelcompleteboard").guiTexture;
		lvlcompleteboard.transform.position = _initlvlcomplBoardpos;
		buttoncalculations (	lvlcompleteboard.gameObject.guiTexture.pixelInset.width, 	lvlcompleteboard.gameObject.guiTexture.pixelInset.height, 1280, 480);
		lvlcompleteboard.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval); 

		next = GameObject.Find ("nextlevel").guiTexture;
		next.transform.position = _initnextpos;
		buttoncalculations (next.gameObject.guiTexture.pixelInset.width, next.gameObject.guiTexture.pixelInset.height, 1280, 480);
		next.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		home = GameObject.Find ("home").guiTexture;
		home.transform.position = _inithomepos;
		buttoncalculations (home.gameObject.guiTexture.pixelInset.width, home.gameObject.guiTexture.pixelInset.height, 1280, 480);
		home.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		mgames = GameObject.Find ("mgames").guiTexture;
		mgames.transform.position = _initmgamespos;
		buttoncalculations (mgames.gameObject.guiTexture.pixelInset.width, mgames.gameObject.guiTexture.pixelInset.height, 1280, 480);
		mgames.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		retry = GameObject.Find ("retry").guiTexture;
		retry.transform.position = _initretrypos;
		buttoncalculations (retry.gameObject.guiTexture.pixelInset.width, retry.gameObject.guiTexture.pixelInset.height, 1280, 480);
		retry.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		fb = GameObject.Find ("fb").guiTexture;
		fb.transform.position = _initfbpos;
		buttoncalculations (fb.gameObject.guiTexture.pixelInset.width, fb.gameObject.guiTexture.pixelInset.height, 1280, 480);
		fb.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		// The inner box keeps its scene position on x and z. Only its y is tweened below.
		lvlcombox = GameObject.Find ("innerbox").guiTexture;
		buttoncalculations (lvlcombox.gameObject.guiTexture.pixelInset.width, lvlcombox.gameObject.guiTexture.pixelInset.height, 1280, 480);
		lvlcombox.pixelInset=new  Rect(0,0, Screen.width/ydashval,Screen.width/zval);

		lboard = GameObject.Find ("lBorad").guiTexture;
		lboard.transform.position = _initlboardpos;
		buttoncalculations (lboard.gameObject.guiTexture.pixelInset.width, lboard.gameObject.guiTexture.pixelInset.height, 1280, 480);
		lboard.pixelInset=new  Rect(0,0, Screen.width/ydashval,Screen.width/zval);

		google = GameObject.Find ("google").guiTexture;
		google.transform.position = _initgpos;
		buttoncalculations (google.gameObject.guiTexture.pixelInset.width, google.gameObject.guiTexture.pixelInset.height, 1280, 480);
		google.pixelInset=new  Rect(0,0, Screen.width/ydashval,Screen.width/zval);

		achiev = GameObject.Find ("Achievements").guiTexture;
		achiev.transform.position=_initachpos;
		buttoncalculations (achiev.gameObject.guiTexture.pixelInset.width, achiev.gameObject.guiTexture.pixelInset.height, 1280, 480);
		achiev.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		bronze = GameObject.Find ("medalbronze").guiTexture;
		bronze.transform.position = _initbronzepos;
		buttoncalculations (bronze.gameObject.guiTexture.pixelInset.width, bronze.gameObject.guiTexture.pixelInset.height, 1280, 480);
		bronze.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		silver = GameObject.Find ("medalsilver").guiTexture;
		silver.transform.position = _initsilverpos;
		buttoncalculations (silver.gameObject.guiTexture.pixelInset.width, silver.gameObject.guiTexture.pixelInset.height, 1280, 480);
		silver.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		gold = GameObject.Find ("medalgold").guiTexture;
		gold.transform.position = _initgoldpos;
		buttoncalculations (gold.gameObject.guiTexture.pixelInset.width, gold.gameObject.guiTexture.pixelInset.height, 1280, 480);
		gold.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		
		// cyrerex gets no starting position here, so its tween begins from wherever the scene
		// places it.
		cyrerex = GameObject.Find ("cyrerex").guiTexture;
		buttoncalculations (cyrerex.gameObject.guiTexture.pixelInset.width, cyrerex.gameObject.guiTexture.pixelInset.height, 1280, 480);
		cyrerex.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		// Every tween waits 1 second, then eases into its target over 0.5 to 1 second.
		iTween.MoveTo (cyrerex.gameObject, iTween.Hash ("x", _cyrerexpos.x, "y", _cyrerexpos.y, "z", _cyrerexpos.z,"time", 1, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (lvlcombox.gameObject, iTween.Hash ( "y", _lvlconboxpos.y, "time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (home.gameObject, iTween.Hash ("z", _homepos.z, "x", _homepos.x, "y",_homepos.y, "time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (retry.gameObject, iTween.Hash ("z",_retrypos.z, "x", _retrypos.x, "y", _retrypos.y, "time", 0.75f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (mgames.gameObject, iTween.Hash ("z", _mgamespos.z, "x", _mgamespos.x, "y",_mgamespos.y, "time", 1, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (next.gameObject, iTween.Hash ("z", _nextpos.z, "x", _nextpos.x, "y",_nextpos.y, "time", 1, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (fb.gameObject, iTween.Hash ( "x", _fbpos.x, "y",_fbpos.y, "time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo (lvlcompleteboard.gameObject, iTween.Hash ("z",_lvlcomplBoardpos.z, "x", _lvlcomplBoardpos.x, "y", _lvlcomplBoardpos.y, "time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo ( lboard.gameObject,iTween.Hash ("z",_lboardpos.z,"y",_lboardpos.y,"x",_lboardpos.x,"time",0.5f,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo ( google.gameObject,iTween.Hash ("x",_googlepos.x,"y",_googlepos.y,"time",0.5f,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo ( achiev.gameObject,iTween.Hash ("z",_achpos.z,"y",_achpos.y,"x",_achpos.x,"time",0.5f,"delay",1,"easetype","easeOutQuint"));

		// showRating sets at most one of these flags, so at most one medal slides in. The other
		// medals stay at x = 2, off-screen.
		if (draw1Stars) {
			iTween.MoveTo ( bronze.gameObject,iTween.Hash ( "x",_bronzepos.x,"y",_bronzepos.y, "time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
		}
		else if (draw2Stars) {
			iTween.MoveTo (	silver.gameObject,iTween.Hash ( "x",_silverpos.x,"y",_silverpos.y,"time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
		}
		else if (draw3Stars) {
			iTween.MoveTo ( gold.gameObject,iTween.Hash ( "x",_goldpos.x,"y",_goldpos.y,"time", 0.5f, "delay", 1, "easetype", "easeOutQuint"));
			
		}

		StartCoroutine ("levelcompleteadd");
	}	
	
	IEnumerator  levelcompleteadd ()
	{
		yield return new WaitForSeconds (2);
	}	
	
	/// <summary>
	/// Called on every frame from Update. Once GSConfig.isSignG is true, the Google button shows
	/// the GsignedIn texture.
	/// </summary>
	void  checklogin ()
	{
		if (GSConfig.isSignG) 
		{
			google.guiTexture.texture=GsignedIn;
		}
		
	}	
	
	void  OnDisable ()
	{
		
	}	
	
	// Update is called once per frame
	void Update () 
	{	 
		checklogin();
		if ((Input.GetMouseButtonDown (0))) 
		{

			MovementControl(Input.mousePosition);
		}
		// diff is local and is recomputed each frame as 2 minus Time.time. Time.time counts from
		// game start, not from this scene, so scoreDelay is set on every frame once that clock
		// reaches 2 seconds.
		float diff = 2;
		diff -= Time.time;
		if(diff <= 0)
		{
			scoreDelay = true;
			diff = 2;
		}


	}
	/// <summary>
	/// Grading by absolute seconds: under 30 gives Gold (500 + 500), 30 and under 120 gives
	/// Silver (200 + 200), 120 and over gives Bronze (100 + 100).
	/// </summary>
	void  showRating()
	{
		print ("On ShowRating Fun");

		// Abs grades a negative timer value by its magnitude, so -45 is graded like 45.
		_totalSecs=Mathf.Abs(JControlledCar.timeseconds);
		print ("time" + _totalSecs);

		if ((_totalSecs >= 30) && (_totalSecs <120)) 
		{
			draw2Stars = true;
			levelscore=200;
			timebonus = 200;
			
			medalname="Silver";
			
		}
		else if (_totalSecs >= 120) 
		{
			draw1Stars=true;
			medalname="Bronze";
			levelscore=100;
			timebonus = 100;
		} 
		else if (_totalSecs < 30 ) 
		{
			print ("GREAT.....SHOW 5 STARS");
			draw3Stars=true;
			medalname="Gold";
			levelscore=500;
			timebonus = 500;
		}
	}	
	
	/// <summary>
	/// Sets dispscore after 2 seconds. OnGUI starts a new instance on every GUI pass, so the first
	/// one to finish reveals the labels about 2 seconds after the screen first draws.
	/// </summary>
	IEnumerator  delayforscoredisplay ()
	{
		yield return new WaitForSeconds (2);
		dispscore=true;
	}	
	
	void  OnGUI ()
	{
		// Font size follows screen height, for example 720 / 25 = 28 pixels with integer division.
		textStyle.fontSize = Screen.height / 25;
		textStyle.normal.textColor=Color.white;
		textStyle.font=scoreFont;
		
		StartCoroutine ("delayforscoredisplay");
		
		if (dispscore)
		{
			// The labels share x at Screen.width / 2.25 and differ only in y. From top to bottom
			// they show the medal, time bonus, level score and stored total. The total already
			// includes this level's points, which were added in Start.
			GUI.Label (new Rect (Screen.width / 2.25f, Screen.height /3.85f, 200, 100), "" + medalname,textStyle);
			GUI.Label (new Rect (Screen.width / 2.25f, Screen.height / 2.35f, 200, 100), "" + levelscore.ToString(),textStyle);
			GUI.Label (new Rect (Screen.width / 2.25f, Screen.height /2.85f, 200, 100), "" + timebonus.ToString(),textStyle);
			GUI.Label (new Rect (Screen.width / 2.25f, Screen.height /1.98f, 200, 100), "" + PlayerPrefs.GetInt(gameEnum.Score).ToString(),textStyle);
		}
	}

	/// <summary>
	/// Sets GSConfig.isSignG as well as the texture, so checklogin keeps the signed-in look on
	/// later frames.
	/// </summary>
	void authenticationSucceededEvent (string param)
	{
		Debug.Log("authenticationSucceededEvent: " + param);

		google.guiTexture.texture=GsignedIn ;
		GSConfig.isSignG=true;

	}
	
	/// <summary>
	/// Tests the click against each button's screen rect in turn. The checks are separate ifs, so a
	/// point inside overlapping rects triggers every match. Input.mousePosition becomes a Vector2
	/// by dropping z.
	/// </summary>
	void  MovementControl (Vector2 position)
	{
		{
			if( home.GetScreenRect().Contains(position))
			{
				Application.LoadLevel("controlspage");
			}
			
			if( retry.GetScreenRect().Contains(position))
			{
				// Retry sets Loading.levelName to the current level, for example Level3, before
				// loading the Loading scene.
				Loading.levelName="Level"+JControlledCar.currentlevel;
				
				Application.LoadLevel("Loading");
				
				
			}
			if(next.GetScreenRect().Contains(position))
			{
				// Advances from the current level. After level 3, Level4 is stored in both
				// Loading.levelName and selectlevel.kklevelname before the truck selection scene
				// loads.
				nextlevel++;
				Loading.levelName="Level"+nextlevel;
				selectlevel.kklevelname=Loading.levelName;

				Application.LoadLevel("TruckSelection");


			}
			
			// Opens the external page in a new browser window through JavaScript evaluated in the
			// hosting page, and records the click in mgamesclicked.
			if(mgames.GetScreenRect().Contains(position))
			{
				Application.ExternalEval("window.open('http://www.games.example/multiplayer/2018/play?utm_source=BombTransport3D&utm_medium=BombTransport3D&utm_campaign=BombTransport3D/')");
				mgamesclicked = true;
			}


			// cyrerex opens the same page but sets no flag.
			if(cyrerex.GetScreenRect().Contains(position))
			{
				Application.ExternalEval("window.open('http://www.games.example/multiplayer/2018/play?utm_source=BombTransport3D&utm_medium=BombTransport3D&utm_campaign=BombTransport3D/')");
			}
			
		}
	}	
}
