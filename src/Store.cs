/*
 * Runs the store screen. On start it scales the home button, title, inner box and cyrerex badge to
 * the screen width through buttoncalculations, moves the first three off-screen, and tweens all
 * four into place with staggered delays. Update sends each left click to MovementControl, which
 * returns to the controlspage scene or opens an external page in a browser window.
 */
using UnityEngine;

public class Store : MonoBehaviour {

	private GUITexture background;
	private GUITexture box;
	private GUITexture home;
	private GUITexture title;
	private GUITexture cyrerex;
	int nextlevel=0;

	Vector3 _homepos = new Vector3 (0.48f,  0.04f, 1f);
	Vector3 _boxpos = new Vector3 (0.27f,  0.17f, 1f);
	Vector3 _titlepos = new Vector3 (0.455f,  0.8f, 1f);
	Vector3 _inhomepos = new Vector3 (-1,  0.04f, 1f);
	/// <summary>
	/// Start positions: home and title begin left of the viewport at x = -1, and the box begins
	/// above it at y = 3.
	/// </summary>
	Vector3 _inboxpos = new Vector3 (0.27f,  3f, 1f);
	Vector3 _intitlepos = new Vector3 (-1,  0.8f, 1f);
	Vector3 _cyrerexpos= new Vector3(0.75f, 0.05f, 2f);

	float zval;
	float xval;
	float xdashval;
	float ydashval;
	float buttonwidth;
	float buttonheight;
	float pageres;
	float minscreen;

	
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
	/// Scales each inset by Screen.width / 1280 and keeps its aspect. Each pixelInset must be set
	/// right after its own call, before the next call overwrites the shared fields. Example: a
	/// 200x100 inset on a 640-wide screen becomes 100x50.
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

		home = GameObject.Find ("home").guiTexture;
		home.transform.position = _inhomepos;
		buttoncalculations (home.gameObject.guiTexture.pixelInset.width, home.gameObject.guiTexture.pixelInset.height, 1280, 480);
		home.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		title = GameObject.Find ("title").guiTexture;
		title.transform.position = _intitlepos;
		buttoncalculations (title.gameObject.guiTexture.pixelInset.width, title.gameObject.guiTexture.pixelInset.height, 1280, 480);
		title.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		box = GameObject.Find ("innerbox").guiTexture;
		box.transform.position = _inboxpos;
		buttoncalculations (box.gameObject.guiTexture.pixelInset.width, box.gameObject.guiTexture.pixelInset.height, 1280, 480);
		box.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		// cyrerex keeps its scene position until its tween starts after 1 second.
		cyrerex = GameObject.Find ("cyrerex").guiTexture;
		buttoncalculations (cyrerex.gameObject.guiTexture.pixelInset.width, cyrerex.gameObject.guiTexture.pixelInset.height, 1280, 480);
		cyrerex.pixelInset=new  Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		
		iTween.MoveTo (cyrerex.gameObject, iTween.Hash ("x", _cyrerexpos.x, "y", _cyrerexpos.y, "z", _cyrerexpos.z,"time", 1, "delay", 1, "easetype", "easeOutQuint"));
	
		// Box, home and title start at 0.2, 0.5 and 0.9 seconds, so they arrive in that order.
		// They use iTween's default easing because no easetype is given.
		iTween.MoveTo ( box.gameObject,iTween.Hash ( "x",_boxpos.x, "y", _boxpos.y, "z",_boxpos.z,"time",0.5f, "delay",0.2f));
		iTween.MoveTo (home.gameObject, iTween.Hash ("z", _homepos.z, "x", _homepos.x, "y",_homepos.y, "time", 0.7f, "delay", 0.5f));
		iTween.MoveTo ( title.gameObject , iTween.Hash ("z",_titlepos.z,"y",_titlepos.y,"x",_titlepos.x, "time", 0.5f, "delay", 0.9f));

	}	

	
	void  MovementControl (Vector2 position)
	{
		if( home.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("controlspage");
		}

		// These are separate ifs, so a click inside both rects acts on both.
		if(cyrerex.GetScreenRect().Contains(position))
		{
			Application.ExternalEval("window.open('http://www.games.example/multiplayer/2018/play?utm_source=BombTransport3D&utm_medium=BombTransport3D&utm_campaign=BombTransport3D/')");
		}
	}	
	
	// Update is called once per frame
	void Update () 
	{
	 
		
		if ((Input.GetMouseButtonDown (0))) 
		{
			MovementControl(Input.mousePosition);
		}
		
		
	}
}
