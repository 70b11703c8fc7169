/*
 * Draws the in-game HUD and audio toggles and handles the back and menu keys. Awake and the
 * buttons keep the icons in step with GameV.music and GameV.sound, switching the music object's
 * AudioSource with the flag. On Android, Start calls a static Java method that sets up ads. Escape
 * clears points, saves the audio flags and the survival record, and leaves to the level list or
 * scene 0.
 */
using UnityEngine;

public class GUIcoisas : MonoBehaviour
{
	
	public GUISkin Stats;
	
	public Texture musicIconOn;
	public Texture musicIconOff;
	public Texture soundIconOn;
	public Texture soundIconOff;
	
	Texture musicIcon;
	Texture soundIcon;
	AndroidJavaClass adMobJavaClass;

	bool menu;
	
	public GameObject music;
	
	void Awake()
	{
		if(GameV.sound) soundIcon = soundIconOn;
		else soundIcon = soundIconOff;
		
		if(GameV.music) musicIcon = musicIconOn;
		else { musicIcon = musicIconOff; music.audio.enabled = false;}
	}
	
	void Start()
	{
		if(Application.platform == RuntimePlatform.Android){
		adMobJavaClass = new AndroidJavaClass( "com.GarraTra.CanCan3d.AdMobUnityActivity" );
		adMobJavaClass.CallStatic( "setupAdsStatic" ); }
	}

	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			
			GameV.pontos = 0;
						
			// Saved as the bool's text, "True" or "False".
			PlayerPrefs.SetString("sound", System.Convert.ToString(GameV.sound));
			PlayerPrefs.SetString("music", System.Convert.ToString(GameV.music));
			
			if(GameV.dificulty == "easy" && GameV.mode == "survival")
				PlayerPrefs.SetFloat("recordeasy", GameV.recordeasy);
			
			else if(GameV.dificulty == "hard" && GameV.mode == "survival")
				PlayerPrefs.SetFloat("recordhard", GameV.recordhard);
						
			
			if(GameV.mode == "level") Application.LoadLevel("Fases");
			else Application.LoadLevel(0);
				
			
		}
		
		if(Input.GetKeyUp(KeyCode.Menu))
		{
			// Toggling menu hides the stats box and shows the Main Menu button.
			menu = !menu;
		
		}
		
		
	}
	
	void OnGUI()
	{
		
		// Sizes scale with width: at 1000 px the font is 40 and the buttons are 125 px square,
		// with sound at x 725 and music at x 850.
		Stats.box.fontSize = Screen.width/25;
		
		if(!menu)
		{
			if(GameV.mode == "survival")
			{
				GUI.Box(new Rect(Screen.width * 0.05f, (Screen.height*0.1f), 3*Screen.width/10, Screen.width/5), "Points: " + GameV.pontos.ToString() + 
			 	"\n\nBalls: " + (GameV.totalbolas - GameV.bolasjogadas).ToString(), Stats.box);
				
			}
			else 
			{
				
				GUI.Box(new Rect(Screen.width * 0.05f, (Screen.height*0.1f), 3*Screen.width/10, Screen.width/5), 
					"Level: " +Application.loadedLevel + "\n\nBalls: " + (GameV.totalbolas - GameV.bolasjogadas).ToString(), Stats.box);
			}
		}
		
		if(GUI.Button(new Rect( 17*Screen.width/20, (Screen.height*0.1f), Screen.width/8, Screen.width/8), musicIcon, Stats.button))
		{
			
			if(!GameV.music) musicIcon = musicIconOn;
			
			else musicIcon = musicIconOff;
			
			GameV.music = !GameV.music;
			
			music.audio.enabled = !music.audio.enabled;
			
		}
		
		if(GUI.Button(new Rect(29*Screen.width/40, (Screen.height*0.1f), Screen.width/8, Screen.width/8), soundIcon, Stats.button))
		{
				
			if(!GameV.sound) soundIcon = soundIconOn;
			else soundIcon = soundIconOff;
			
			GameV.sound = !GameV.sound;
		}
				
		if(menu)
			if(GUI.Button(new Rect(0, Screen.height*0.95f, Screen.width/4, Screen.width/20), "Main Menu")){
					GameV.pontos = 0;
					Application.LoadLevel(0);
			}
		
	}
		
}
