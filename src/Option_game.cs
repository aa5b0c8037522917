/*
 * Draws a slide-down options panel in the top-right corner and a leave-game dialog with Unity's
 * immediate-mode GUI. Start reads the screen size and the saved choices. OnGUI then places every
 * panel control from the shared viezd offset, so changing that one value slides the texture and
 * its buttons together. The skin, board and sound choices go both to Global and to PlayerPrefs,
 * and Start reads them back next time. The back button sets quit_, which keeps the dialog drawn on
 * later OnGUI calls until a choice is made; the dialog's contents depend on the loaded scene's
 * name.
 */
using UnityEngine;

public class Option_game : MonoBehaviour {
	
	public Texture2D option_on;
	public GUIStyle option;
	public GUIStyle continue_;
	public GUIStyle opt_skins;
	public GUIStyle opt_bkg;
	
	public float scale;
	public float x_poz;
	public float y_poz;
	public float ScW;
	public float ScH;
	
	public GUIStyle to_left;
	public GUIStyle to_right;
	public GUIStyle Go_next;
	public GUIStyle Go_back;
	
	public int Num_skyn =1;
	public int Num_bk =1;
	
	public int Num_sound =1;
	public GUIStyle sound_on;
	public GUIStyle sound_off;
	
	//anim
	public float viezd;
	public float speed = 5;
	
	public bool quit_;
	public Texture texture_window;
	public GUIStyle button_YES;
	public GUIStyle button_NO;
	public GUIStyle Window_TEXT;
	public GUIStyle button_exit;
	public GUIStyle button_post;
	public GUIStyle button_delete;
	public GUIStyle button_continium;
	
	void Start () {
		// This start value lies between the closed stop of 92 and the open stop of 755, so the
		// panel begins part-way down and the first repaints slide it to whichever stop
		// Global.opt_game selects.
		viezd= 683;
		
		ScW = Screen.width;
		ScH = Screen.height;
		// Layout is in units of a 1280-high screen, and most rectangles scale again by 1.7. On a
		// 1280-high screen scale is 1, so the panel column starts 214*1.7 = 363.8 pixels from the
		// right edge.
		scale = ScH/1280;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a skin or board of 0 is read as "never
		// saved" and the field default of 1 is kept. Sound off is a saved 0, so only a missing key
		// keeps its default.
		if (PlayerPrefs.GetInt("Num_skyn")!=0) Num_skyn = PlayerPrefs.GetInt("Num_skyn");
		if (PlayerPrefs.GetInt("Num_bk")!=0) Num_bk = PlayerPrefs.GetInt("Num_bk");
		if (PlayerPrefs.HasKey("Num_sound")) Num_sound = PlayerPrefs.GetInt("Num_sound");
	}


	void OnGUI () {
		if(!Global.end_game_){
			GUI.depth = 0;
			if(Global.opt_game){ //Закрытие по касанию
				if(Input.GetMouseButton(0)){
					// Holding the primary button anywhere left of the panel column closes the
					// panel, while presses on the column are left to its buttons. Only x is
					// tested, so Input.mousePosition counting y from the bottom does not matter
					// here.
					if(Input.mousePosition.x < Screen.width - 214*scale*1.7f)
					Global.opt_game = false;
				}
			}
			// шестерка МЕНЮ
			GUI.DrawTexture(new Rect(Screen.width - 212*scale*1.7f , -755*scale*1.7f + viezd*scale*1.7f ,
			                         187*scale*1.7f , 755*scale*1.7f), option_on);
			// Panel controls sit at (offset - 755 + viezd)*scale*1.7, but this button uses viezd -
			// 92, which keeps it on the panel's bottom edge. With scale 1, viezd 755 puts it at
			// 663*1.7 = 1127.1, and viezd 92 puts it at y 0.
			if(GUI.Button(new Rect(Screen.width -  214*scale*1.7f , -92*scale*1.7f + viezd*scale*1.7f ,
			                       184*scale*1.7f , 92*scale*1.7f), "", option))
				Global.opt_game = !Global.opt_game;
			

			// speed is in layout units per second, so 5 takes over two minutes to cover the 92 to
			// 755 range unless it is raised in the Inspector. OnGUI runs for several events a
			// frame, so the panel moves on the repaint alone.
			if (Event.current.type == EventType.Repaint)
			if (Global.opt_game){
				//Анимация меню
				viezd += speed*Time.deltaTime;
				// This clamp ends the slide at the open stop, where the panel top reaches y 0.
				if (viezd>=755) viezd =755;
			}else{
				// On each closing or closed repaint, this sizes the dialog text from scale before
				// the dialog is drawn further down the same call.
				Window_TEXT.fontSize = Mathf.CeilToInt(120*scale);
				// Анимация меню
				viezd -= speed*Time.deltaTime;
				// At the closed stop, only the bottom 92 units stay on screen, which is the gear
				// button.
				if (viezd<=92) viezd =92;
			}
			
			
			//ВЫБОР СКИНОВ
			if(GUI.Button(new Rect(Screen.width - 203*scale*1.7f, -755*scale*1.7f +
			                       164*scale*1.7f + viezd*scale*1.7f, 159*scale*1.7f, 138*scale*1.7f),
			              "", opt_skins)){
				// The skin cycles 1 to 6 and back to 1. The pick is saved at once so that Start
				// restores it next time.
				Num_skyn++;
				if(Num_skyn>6) Num_skyn= 1;
				Global.skin_figure = Num_skyn;
				
				PlayerPrefs.SetInt("Num_skyn" , Num_skyn);
				PlayerPrefs.Save();
			}
			
			//ВЫРИБОР ФОНА ПОЛЯ
			if(GUI.Button(new Rect(Screen.width - 203*scale*1.7f, -755*scale*1.7f + 320*scale*1.7f
			                       + viezd*scale*1.7f, 159*scale*1.7f, 118*scale*1.7f),"", opt_bkg)){ 
				// The board background cycles 1, 2, 3, then back to 1.
				Num_bk++;
				if(Num_bk>3) Num_bk= 1;
				Global.skin_on = Num_bk;
				
				PlayerPrefs.SetInt("Num_bk" , Num_bk);
				PlayerPrefs.Save();
			}
			
			//ЗВУКИ
			if(Num_sound==1)
				if(GUI.Button(new Rect(Screen.width - 203*scale*1.7f, -755*scale*1.7f + 20*scale*1.7f +
				                       viezd*scale*1.7f, 159*scale*1.6f, 127*scale*1.6f), "", sound_on)){
					// Num_sound selects which of the two sound buttons is drawn. Pressing one
					// flips the value, so the other style is drawn from the next GUI pass.
					Num_sound = 0;
					Global.sound = Num_sound;
					
					PlayerPrefs.SetInt("Num_sound" , Num_sound);
					PlayerPrefs.Save();
				}
			
			if(Num_sound==0)
				if(GUI.Button(new Rect(Screen.width - 203*scale*1.7f, -755*scale*1.7f + 20*scale*1.7f +
				                       viezd*scale*1.7f , 159*scale*1.6f , 127*scale*1.6f), "", sound_off)){
					Num_sound = 1;
					Global.sound = Num_sound;
					
					PlayerPrefs.SetInt("Num_sound" , Num_sound);
					PlayerPrefs.Save();
				}
			
			// выход
			if(GUI.Button(new Rect(Screen.width - 203*scale*1.7f, -755*scale*1.7f + 525*scale*1.7f +
			                       viezd*scale*1.7f, 159*scale*1.8f, 113*scale*1.8f), "", Go_back)){
				// This opens the leave dialog and closes the panel in the same click.
				quit_ = true;
				Global.opt_game = false;
				
			}
			
			
			// The window texture is drawn in any scene, but text and buttons appear only in the
			// two scenes tested below.
			if(quit_){
				GUI.DrawTexture(new Rect(Screen.width/2 - 512*scale*1.8f, Screen.height/2 - 256*scale*2, 512*scale*3.6f, 256*scale*4), texture_window);
				// On the offline board, yes loads the connect scene with exit_online_game set, and
				// no just hides the dialog.
				if(Application.loadedLevelName=="Chess_scene"){
					GUI.TextArea(new Rect(Screen.width/2 - 412*scale*1.8f, Screen.height/2 - 156*scale*2, 50*scale, 118*scale), "Leave the game?", Window_TEXT);
					if(GUI.Button(new Rect(Screen.width/2 +560*scale/2 , Screen.height/2 - 250*scale , 418*scale*1.7f , 111*scale*1.7f), "", button_YES)){
						Global.opt_game = false;
						Global.exit_online_game = true;
						Application.LoadLevel("FB_Start_connect");
					}
					if(GUI.Button(new Rect(Screen.width/2 +560*scale/2 , Screen.height/2 + 150*scale , 418*scale*1.7f , 111*scale*1.7f), "", button_NO))
						quit_= false;
				}
				
				// On the online board, there are three ways out, and each loads the same scene
				// with exit_online_game set. The post and delete buttons also set post_to_friend
				// or delet_gm before loading. Continue hides the dialog.
				if(Application.loadedLevelName == "Chess_scene_ONLINE"){
					GUI.TextArea(new Rect(Screen.width/2 - 412*scale*1.8f, Screen.height/2 - 156*scale*2, 50*scale, 118*scale), "Leave the game?", Window_TEXT);
					if(GUI.Button(new Rect(Screen.width/2 + 20*scale , Screen.height/2 + 200*scale , 418*scale*1.9f , 111*scale*1.9f), "", button_exit)){
						Global.opt_game = false;
						Global.exit_online_game = true;
						Application.LoadLevel("FB_Start_connect");
					}
					if(GUI.Button(new Rect(Screen.width/2 + 520*scale/2 , Screen.height/2 -350*scale , 418*scale*1.5f , 111*scale*1.5f), "", button_post)){
						Global.opt_game = false;
						Global.exit_online_game = true;
						Global.post_to_friend = true;
						Application.LoadLevel("FB_Start_connect");
					}
					if(GUI.Button(new Rect(Screen.width/2 + 520*scale/2 , Screen.height/2 - 150*scale , 418*scale*1.5f , 111*scale*1.5f), "", button_delete)){
						Global.opt_game = false;
						Global.exit_online_game = true;
						Global.delet_gm = true;
						Application.LoadLevel("FB_Start_connect");
					}
					if(GUI.Button(new Rect(Screen.width/2 - 800*scale , Screen.height/2 +200*scale , 418*scale*1.9f , 111*scale*1.9f), "", button_continium))
						quit_= false;
				}
			}
		}
	}
}
