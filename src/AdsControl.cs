/*
 * Persistent singleton that shows interstitial ads on request and, once the game is over, draws an
 * offer screen with rate, share, video and health buttons using immediate-mode GUI. Other code
 * talks to it mostly through PlayerPrefs keys: setting "displayads" to 1 makes the next
 * FixedUpdate show an ad, and the offer buttons write keys such as "userrated", "usershared",
 * "powerupgradedone" and "upgradepower". Start loads the rated flag and subscribes to the
 * video-finished event. ShowMessage briefly raises a flag that makes OnGUI draw a
 * "Congratulations" label.
 */
using UnityEngine;
using System.Collections;

public class AdsControl : MonoBehaviour
{
    static AdsControl _instance;
    public GUIStyle specilaoffer;
    public GUIStyle backbutton,showvideo,rateus,shareus,textstyle,healthstyle;
    /// <summary>
    /// Design resolution that all GUI rects are written in; on a 1024x768 screen OnGUI scales by
    /// 0.5, so the offer button at x 38 lands at x 19.
    /// </summary>
    public float originalWid = 2048, originalHeig = 1536;
    private Vector3 scale;
    public int x1, y1, x2, y2, x3, y3, x4, y4,x5,y5,x6,y6,x7,y7,x8,y8;
    public bool showoffer;
    public Texture2D Titletexture;
    public bool adavaialble,gameover,userrated,usershared,showtext;
    protected AdsControl()
    {
    }

    public static AdsControl Instance
    {

        // Null until an AdsControl has run Awake.
        get { 
            return _instance;
        }
    }

    void Awake(){
		// The count includes this object, so more than one means an earlier instance survived a
		// scene load; returning early keeps _instance on that first one.
		if(FindObjectsOfType(typeof(AdsControl)).Length > 1 ){
			GameObject.Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

    public void showAds()
    {
        if(Random.Range(0,2)==0)
        {
          HZInterstitialAd.show();
        }
        else
        {
            HZInterstitialAd.show();
        }
    }
    // Use this for initialization
    void Start () {

        adavaialble = false;
        gameover = false;
        showtext = false;

            // A missing key is created as 0 so later reads of "userrated" find a value.
            if (PlayerPrefs.HasKey("userrated"))
            {
                if (PlayerPrefs.GetInt("userrated") == 0)
                    userrated = false;
                else
                    userrated = true;
            }
            else
            {
                PlayerPrefs.SetInt("userrated", 0);
                userrated = false;
            }

        AppTrackerAndroid.onMediaFinishedEvent += onMediaFinished;
      
        AppTrackerAndroid.startSession("YOUR_APPTRACKER_API_KEY");


    }
    /// <summary>
    /// Only a fully watched video stores 3, which the back button later treats as a reason to
    /// congratulate.
    /// </summary>
    void onMediaFinished(bool viewCompleted)
    {
        if (viewCompleted)
        {
            PlayerPrefs.SetInt("powerupgradedone", 3);
        }
    }



	void FixedUpdate ()
    {
        // Polled every physics step; the flag is reset to 0 afterwards so each request shows one
        // ad.
        if (PlayerPrefs.GetInt("displayads") == 1)
        {
            PlayerPrefs.SetInt("destroycontrol",1);
            InMobiAndroid.destroyBanner ();
            showAds();
            PlayerPrefs.SetInt("displayads", 0);
        }
	}


    void OnGUI()
    {
        scale.x = Screen.width / originalWid;
        scale.y = Screen.height / originalHeig;
        scale.z = 1;
        // Saved so the scaling below does not affect other GUI drawn after this.
        Matrix4x4 svMat = GUI.matrix; // save current matrix


        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale); //matrix scaling
        // Negative depth draws this GUI above GUI at depth 0.
        GUI.depth = -1;

        if (gameover)
        {
            // showoffer switches between the single offer button and the full offer screen.
            if (!showoffer)
            {
                if (GUI.Button(new Rect(38, 921, 465, 625), "",specilaoffer))
                {
                    showoffer = true;
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(-10, -10, 2081, 1558), Titletexture);
                if (GUI.Button(new Rect(25, 1293, 203, 230), "",backbutton))
                {
                    showoffer = false;
                    // Each matching condition starts its own two-second message, so several may
                    // overlap.
                    if(PlayerPrefs.GetInt("powerupgradedone")==1)
                    { 
                    StartCoroutine(ShowMessage(2F));
                    }
                    if (PlayerPrefs.GetInt("powerupgradedone") == 3)
                    {
                        StartCoroutine(ShowMessage(2F));
                    }
                if (PlayerPrefs.GetInt("userrated") == 1)
                    {
                        StartCoroutine(ShowMessage(2F));
                    }
                }
                if (GUI.Button(new Rect(1078, 764,260, 323), "", showvideo))
                {
                    AppTrackerAndroid.loadModule("video");
                }
                if (GUI.Button(new Rect(1547, 739, 328, 297), "",rateus))
                {
                    PlayerPrefs.SetInt("userrated", 1);
                   Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arcadegame");
                }
            if (GUI.Button(new Rect(593, 791, 269, 261), "", shareus))
            {
                usershared = true;
                PlayerPrefs.SetInt("usershared", 1);
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arcadegame");
            }
            if (GUI.Button(new Rect(134, 791, 269, 261), "", healthstyle))
            {
                // With adavaialble true only the upgrade request is stored; otherwise the upgrade
                // is marked as 1 and the store page opens.
                if (adavaialble)
                {
                        PlayerPrefs.SetInt("upgradepower",1);
                }
                else    {
                        PlayerPrefs.SetInt("powerupgradedone",1);
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arcadegame");
                }

            }

            }
            // Drawn on top of either offer view, but only while gameover is set.
            if (showtext)
            {
                GUI.Label(new Rect(371, 615, 233, 203), "Congratulations",textstyle);

            }
        }

        GUI.matrix = svMat; // restore matrix
    }

	/// <summary>
	/// With overlapping calls, the first to finish clears showtext for all of them.
	/// </summary>
	IEnumerator ShowMessage(float delay) {
		showtext=true;
		yield return new WaitForSeconds(delay);
		showtext=false;
	}

}
