/*
 * Draws the main menu with immediate-mode GUI over a full-screen background and drives three pages
 * chosen by menupage: page 1 starts a game or toggles sound and music, page 2 switches difficulty
 * and mode or opens credits, and page 3 shows credits. Start resets GameV.loadkey and loads the
 * saved records and audio flags from PlayerPrefs before the first OnGUI. Pressing Start sets
 * GameV.loadkey, which stops the menu group from being drawn while the next scene loads. All
 * settings live in static GameV fields that other scenes also read.
 */
using UnityEngine;



public class MenuPrincipal : MonoBehaviour {
	public Texture background;
	public GUISkin skin;
	/// <summary>
	/// Current page: 1 is the main page, 2 is options, 3 is credits. Any other value draws the
	/// background only.
	/// </summary>
	private int menupage = 1;
	public AudioSource click;
	
	void Start () {
		// Cleared so the menu is drawn again when this scene is re-entered after a Start press set
		// the flag.
		GameV.loadkey = false;
		menupage = 1;
		//carrega os records
		
		GameV.recordeasy = PlayerPrefs.GetFloat ("recordeasy");		
		// PlayerPrefs.GetFloat returns 0 for a missing key, so a difficulty that has never been
		// played starts with a record of 0.
		GameV.recordhard = PlayerPrefs.GetFloat ("recordhard");		
		// An unset key reads as "False", so a first start has sound and music off.
		GameV.music = System.Convert.ToBoolean(PlayerPrefs.GetString("music", "False"));
		GameV.sound = System.Convert.ToBoolean(PlayerPrefs.GetString("sound", "False"));
		
		
				
	
	}
	
	void Update () {
		//fecha o game se o botao de retorno for pressionado
		if (Input.GetKey(KeyCode.Escape)){
			// Application.Quit is ignored when running in the editor.
			Application.Quit();

		}
	}
	
	/// <summary>
	/// Sizes are recomputed from Screen.width on every OnGUI call; with integer division at width
	/// 800, buttons get font size 60, styles 3 and 4 get 80, and style 5 gets 48.
	/// </summary>
	void OnGUI(){
		//estilo para os botoes
		skin.button.fontSize = 3*Screen.width/40;
		skin.customStyles[3].fontSize = 3*Screen.width/30;
		skin.customStyles[4].fontSize = 3*Screen.width/30;
		skin.customStyles[5].fontSize = 3*Screen.width/50;
		// These defaults are overwritten from GameV only while page 1 is drawn.
		string sounds = "On";
		string musics = "On";
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background, ScaleMode.ScaleAndCrop);
		
			
			if (!GameV.loadkey){
			//Agrupador do menu principal
			GUI.BeginGroup (new Rect (Screen.width/4, Screen.height*0.3f, Screen.width/2, Screen.height));
				if (menupage == 1){
						//botao play
						if (GUI.Button (new Rect(Screen.width/8,0,Screen.width/4,Screen.width/8),"Start",skin.customStyles [3])){
							if (GameV.sound){
								click.Play ();
							}
							// Set before loading so this menu stops drawing during the scene
							// change; Start clears it again on return.
							GameV.loadkey = true;
							// Survival mode loads build index 1 directly; any other mode value
							// goes to the Fases scene.
							if (GameV.mode == "survival"){
								Application.LoadLevel(1);
							}else{
								Application.LoadLevel("Fases");
							}
						}
						
						//botao opcoes
						if (GUI.Button(new Rect(-Screen.width/8,3*Screen.width/20,3*Screen.width/4,Screen.width/8),"Options",skin.button)){
							menupage = 2;
						}
						// The labels follow the current flags, so a toggle shows its new state on
						// the next OnGUI pass.
						if (GameV.sound){
						sounds = "On";
						}
						if (!GameV.sound){
						sounds = "Off";
						}
						if (GameV.music){
						musics = "On";
						}
						if (!GameV.music){
						musics = "Off";
						}
						
						//botao sound
						if (GameV.sound){
							if (GUI.Button (new Rect (0,7*Screen.width/20,Screen.width/2,Screen.width/8),"Sound: "+sounds,skin.button)){
								if (!GameV.sound){
								click.Play ();
								}
								GameV.sound = !GameV.sound;
								
							}
						}
						// Only one of the two sound buttons is drawn per pass. With sound off, a
						// press plays the click and then turns sound on, so the press itself is
						// heard.
						if (!GameV.sound){
							if (GUI.Button (new Rect (0,7*Screen.width/20,Screen.width/2,Screen.width/8),"Sound: "+sounds,skin.button)){
								if (!GameV.sound){
								click.Play ();
								}
								GameV.sound = !GameV.sound;
								
							}
						}
						//botao music
						if (GameV.music){
							if (GUI.Button (new Rect (0,11*Screen.width/20,Screen.width/2,Screen.width/8),"Music: "+musics,skin.button)){
								if (GameV.sound){
								click.Play ();
								}
								// The new value is held only in GameV.music; this method writes
								// nothing to PlayerPrefs.
								GameV.music = !GameV.music;
								
							}
						}
						if (!GameV.music){
							if (GUI.Button (new Rect (0,11*Screen.width/20,Screen.width/2,Screen.width/8),"Music: "+musics,skin.button)){
								if (GameV.sound){
								click.Play ();
								}
								GameV.music = !GameV.music;
								
							}
						}
						if (GUI.Button(new Rect(0,3*Screen.width/4,Screen.width/2,Screen.width/8),"Rate Us",skin.customStyles[4])){
							if (GameV.sound){
								click.Play ();
							}
							// Opens the store page in the external browser or store app.
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.GarraTra.CanCan3d");
						}
				}
				if (menupage == 2){
						//botao back
						if (GUI.Button (new Rect(Screen.width/8,0,Screen.width/4,Screen.width/8),"Back",skin.customStyles [3])){
							menupage = 1;
						}
						//botao dificuldade
						if (GUI.Button (new Rect (-Screen.width/8,3*Screen.width/20,3*Screen.width/4,Screen.width/8),"Difficulty: "+GameV.dificulty,skin.button)){
							if (GameV.sound){
								click.Play ();
							}
							// Any difficulty other than easy, including an unset one, becomes easy
							// on a press.
							if (GameV.dificulty == "easy"){
								GameV.dificulty = "hard";
							}else{
								GameV.dificulty = "easy";
							}
						}
						//botao mode
						if (GUI.Button (new Rect (0,7*Screen.width/20,Screen.width/2,Screen.width/8),"Mode: "+GameV.mode,skin.button)){
							if (GameV.sound){
								click.Play ();
							}
							// Same two-state toggle: any mode other than survival becomes
							// survival.
							if (GameV.mode == "survival"){
								GameV.mode = "level";
							}else{
								GameV.mode = "survival";
							}
						}
						
						//botao credits
						if (GUI.Button (new Rect(0,11*Screen.width/20,Screen.width/2,Screen.width/8),"Credits",skin.button)){
							menupage = 3;
						}
						
				}
				if (menupage == 3){
						//botao back
						if (GUI.Button (new Rect(Screen.width/8,0,Screen.width/4,Screen.width/8),"Back",skin.customStyles [3])){
							// Back from credits returns to the options page, not the main page.
							menupage = 2;
						}
						//credits
						GUI.Label (new Rect (0,0.5f*Screen.height*0.3f,Screen.width/2,Screen.height),"\t To Sam Rivera, "+
							"creator of the soundbible site, for the explosion sound.",skin.customStyles[5]);
				}
			GUI.EndGroup ();
			}
	}
}
