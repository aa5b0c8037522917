/// <summary>
/// Runs the main menu as an immediate-mode GUI state machine keyed by menu_status: 0 is the start
/// screen, 1 the mode choice, 2 the level choice, and 5 a paged grid of puzzles. Start restores
/// saved settings from PlayerPrefs and loads the puzzle list into Global. OnGUI redraws the current
/// screen on every GUI event. A button press either changes menu_status or fills Global with a game
/// setup and then loads the preloud or loby scene, so each path sets its Global fields before
/// LoadLevel.
/// </summary>
[System.Serializable]
public class Menu : UnityEngine.MonoBehaviour {
/// <summary>
/// Only 0, 1, 2 and 5 have screens; any other value draws just the fon_ background.
/// </summary>
public int menu_status;
public UnityEngine.Texture2D fon_;
public UnityEngine.Texture2D fon_2;
public UnityEngine.Texture2D fon_3;
public UnityEngine.GUIStyle newgame;
public UnityEngine.GUIStyle continue_;
public UnityEngine.GUIStyle opt_skins;
public UnityEngine.GUIStyle opt_bkg;
public UnityEngine.GUIStyle PJ;
public UnityEngine.GUIStyle More_Games;
public UnityEngine.GUIStyle twet_;
public UnityEngine.GUIStyle FB_;
/// <summary>
/// Values 1 to 22 each select their own promo style, and anything above 22 uses adv_23.
/// </summary>
public int adv_num;
/// <summary>
/// Seconds of repaint time since the promo last changed; OnGUI resets it to 0 after each change.
/// </summary>
public float adv_time;
public UnityEngine.GUIStyle rate_me;
public UnityEngine.GUIStyle exit;
public UnityEngine.GUIStyle adv_01;
public UnityEngine.GUIStyle adv_02;
public UnityEngine.GUIStyle adv_03;
public UnityEngine.GUIStyle adv_04;
public UnityEngine.GUIStyle adv_05;
public UnityEngine.GUIStyle adv_06;
public UnityEngine.GUIStyle adv_07;
public UnityEngine.GUIStyle adv_08;
public UnityEngine.GUIStyle adv_09;
public UnityEngine.GUIStyle adv_10;
public UnityEngine.GUIStyle adv_11;
public UnityEngine.GUIStyle adv_12;
public UnityEngine.GUIStyle adv_13;
public UnityEngine.GUIStyle adv_14;
public UnityEngine.GUIStyle adv_15;
public UnityEngine.GUIStyle adv_16;
public UnityEngine.GUIStyle adv_17;
public UnityEngine.GUIStyle adv_18;
public UnityEngine.GUIStyle adv_19;
public UnityEngine.GUIStyle adv_20;
public UnityEngine.GUIStyle adv_21;
public UnityEngine.GUIStyle adv_22;
public UnityEngine.GUIStyle adv_23;
/// <summary>
/// Screen height over 1280, set once in Start. Every rect multiplies its design pixels by it, so on
/// a 640-pixel-tall screen all sizes are halved.
/// </summary>
public float scale;
public float x_poz;
public float y_poz;
public float ScW;
public float ScH;
public UnityEngine.GUIStyle to_left;
public UnityEngine.GUIStyle to_right;
public UnityEngine.GUIStyle Go_next;
public UnityEngine.GUIStyle Go_back;
public int Num_type;
public UnityEngine.GUIStyle type_2pl;
public UnityEngine.GUIStyle type_W;
public UnityEngine.GUIStyle type_B;
public UnityEngine.GUIStyle type_Zadachnik;
/// <summary>
/// The selected level. Screen 2 wraps it into 1 to 5, and it is saved under the Num_scill key when
/// a level is started.
/// </summary>
public int Num_scill;
public UnityEngine.GUIStyle Skill_1;
public UnityEngine.GUIStyle Skill_2;
public UnityEngine.GUIStyle Skill_3;
public UnityEngine.GUIStyle Skill_4;
public UnityEngine.GUIStyle Skill_5;
public UnityEngine.GUIStyle Skill_6;
/// <summary>
/// Piece and board skin numbers; a stored 0 counts as unset, so the default 1 stays.
/// </summary>
public int Num_skyn;
public int Num_bk;
/// <summary>
/// Copied to Global.sound on every OnGUI call, so it takes effect even before a game starts.
/// </summary>
public int Num_sound;
public int Num_Zgame;
public int kolvo_z;
/// <summary>
/// Page of the puzzle grid: page p shows puzzles 15*p+1 to 15*p+15. Nothing resets it, so reopening
/// the grid returns to the last page viewed.
/// </summary>
public int list_next;
public UnityEngine.GUIStyle podlozka_zadach;
public UnityEngine.GUIStyle podlozka_zadach_2;
public UnityEngine.GUIStyle podlozka_zadach_off;
public UnityEngine.GUIStyle text_reiting;
public static System.Collections.Generic.Dictionary<string, string> biblioteka_my_game;
public static bool[] my_game_a = new bool[100];
public static bool[] game_wait_me = new bool[100];
public static bool[] wis_my_game_a = new bool[100];
/// <summary>
/// Start always overwrites Num_scill with the saved value, or with 1 when none is stored, so the
/// default 3 never reaches the level screen.
/// </summary>
public Menu() {
	Num_type = 1;
	Num_scill = 3;
	Num_skyn = 1;
	Num_bk = 1;
	Num_sound = 1;
}
/// <summary>
/// Clears the online, exit and game-over flags in Global, then restores settings.
/// PlayerPrefs.GetInt returns 0 for a missing key, so 0 is treated as "not saved" for every setting
/// except sound.
/// </summary>
public virtual void Start() {
	Global.player_online = false;
	Global.exit_online_game = false;
	// A stored count of 0 leaves Global.game_plays_count as it was.
	if (UnityEngine.PlayerPrefs.GetInt("GPC") != 0) {
		Global.game_plays_count = UnityEngine.PlayerPrefs.GetInt("GPC");
	}
	Global.game_over = false;
	Global.online = false;
	// The puzzle lines ship as a text asset, one FEN a line, and are read once, when the menu first
	// needs them.
	if (Global.lines_z == null) {
		// RemoveEmptyEntries drops blank lines, so a trailing newline adds no puzzle and max_z
		// counts only non-empty lines.
		Global.lines_z = ((UnityEngine.TextAsset)(UnityEngine.Resources.Load("puzzles"))).text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		Global.max_z = Global.lines_z.Length;
	}
	// Puzzles numbered up to Zadachnik_open get active buttons in the grid. The floor of 1 keeps
	// the first puzzle open on a fresh install.
	Global.Zadachnik_open = UnityEngine.PlayerPrefs.GetInt("Zadachnik_open");
	if (Global.Zadachnik_open < 1) {
		Global.Zadachnik_open = 1;
	}
	ScW = UnityEngine.Screen.width;
	ScH = UnityEngine.Screen.height;
	scale = ScH / 1280f;
	// The integer Range excludes its upper bound, so this first pick is 1 to 22. adv_23 can appear
	// only after the first 20-second change, which draws from 1 to 23.
	adv_num = UnityEngine.Random.Range(1, 23);
	Num_scill = UnityEngine.PlayerPrefs.GetInt("Num_scill");
	if (UnityEngine.PlayerPrefs.GetInt("Num_skyn") != 0) {
		Num_skyn = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
	}
	if (UnityEngine.PlayerPrefs.GetInt("Num_bk") != 0) {
		Num_bk = UnityEngine.PlayerPrefs.GetInt("Num_bk");
	}
	// Sound off is saved as 0, so only a missing key keeps the default.
	if (UnityEngine.PlayerPrefs.HasKey("Num_sound")) {
		Num_sound = UnityEngine.PlayerPrefs.GetInt("Num_sound");
	}
	if (UnityEngine.PlayerPrefs.GetInt("reiting") != 0) {
		Global.rating = UnityEngine.PlayerPrefs.GetInt("reiting");
	}
	// A missing key and a stored 0 both give level 1.
	if (Num_scill < 1) {
		Num_scill = 1;
	}
	Global.skin_figure = Num_skyn;
	Global.skin_on = Num_bk;
	// The skin and board are written back so that the later GetInt("Num_skyn") and GetInt("Num_bk")
	// calls on game start return the values actually used.
	UnityEngine.PlayerPrefs.SetInt("Num_skyn", Num_skyn);
	UnityEngine.PlayerPrefs.SetInt("Num_bk", Num_bk);
	// CeilToInt rounds up, so at scale 0.5 the puzzle number font is 50. These three styles are
	// resized only here, once per scene start.
	podlozka_zadach.fontSize = UnityEngine.Mathf.CeilToInt(100 * scale);
	podlozka_zadach_2.fontSize = UnityEngine.Mathf.CeilToInt(100 * scale);
	podlozka_zadach_off.fontSize = UnityEngine.Mathf.CeilToInt(100 * scale);
}
/// <summary>
/// The screen checks are sequential ifs. A press that moves menu_status forward (0 to 1, or 1 to 2
/// or 5) therefore lets the new screen's block run in the same call. A back press lands on an
/// earlier block and takes effect on the next call.
/// </summary>
public virtual void OnGUI() {
	Global.end_game_ = false;
	Global.sound = Num_sound;
	// The promo slot changes every 20 seconds of accumulated frame time, counted on the repaint pass
	// alone; the counter restarts at 0 after each change.
	if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint) {
		adv_time = adv_time + UnityEngine.Time.deltaTime;
	}
	if (adv_time > 20) {
		adv_num = UnityEngine.Random.Range(1, 24);
		adv_time = 0;
	}
	// Records the screen as it stands when the call begins, before any press in this call changes
	// it.
	Global.menu_st = menu_status;
	// Every screen except the start screen gets fon_ as its backdrop; screen 5 then draws fon_2
	// over it.
	if (menu_status != 0) {
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), fon_);
	}
	if (menu_status == 0) {
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), fon_3);
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 350 * scale, 450 * scale, 209 * scale * 2.5f, 111 * scale * 2.5f), string.Empty, newgame)) {
			menu_status = 1;
		}
		// The continue button appears only while a saved game string exists under Save_Chess.
		if (UnityEngine.PlayerPrefs.GetString("Save_Chess") != string.Empty) {
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 300 * scale, 30 * scale, 137 * scale * 2, 179 * scale * 2), string.Empty, continue_)) {
				// Resuming re-reads the saved level and maps it as on screen 2: 1 gives
				// glubina_proscheta 0, 2 gives 1, 3 gives 3, 4 gives 4, and 5 gives 5. Any other
				// stored value leaves glubina_proscheta unchanged.
				Num_scill = UnityEngine.PlayerPrefs.GetInt("Num_scill");
				if (Num_scill == 1) {
					Global.glubina_proscheta = 0;
				}
				if (Num_scill == 2) {
					Global.glubina_proscheta = 1;
				}
				if (Num_scill == 3) {
					Global.glubina_proscheta = 3;
				}
				if (Num_scill == 4) {
					Global.glubina_proscheta = 4;
				}
				if (Num_scill == 5) {
					Global.glubina_proscheta = 5;
				}
				// Skins and side come straight from PlayerPrefs rather than the menu fields.
				// new_game_poz is 1 on this path, 0 after choosing a side on screen 1, 2 for a
				// puzzle, and 3 on the loby path.
				Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
				Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
				Global.player_wite = UnityEngine.PlayerPrefs.GetInt("Save_wite");
				Global.new_game_poz = 1;
				Global.game_play_num = 1;
				UnityEngine.Application.LoadLevel("preloud");
			}
		}
		// Opens the app's store page in the external browser or store app.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(20 * scale, UnityEngine.Screen.height - 123 * scale * 1.7f, 116 * scale * 1.8f, 123 * scale * 1.8f), string.Empty, rate_me)) {
			UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chess");
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 136 * scale * 1.8f, UnityEngine.Screen.height - 123 * scale * 1.7f, 116 * scale * 1.8f, 123 * scale * 1.8f), string.Empty, exit)) {
			UnityEngine.Application.Quit();
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(20 * scale, UnityEngine.Screen.height - 400 * scale, 122 * scale * 2.5f, 76 * scale * 2.5f), string.Empty, PJ)) {
			UnityEngine.Application.OpenURL("http://www.chessgames.example/android.html");
		}
		// Truncated to an int, so at scale 0.5625 the rating font is 28.
		text_reiting.fontSize = ((int)(50 * scale));
		UnityEngine.GUI.TextArea(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 70 * scale, UnityEngine.Screen.height - 400 * scale, 116 * scale, 123 * scale), "Rating: " + Global.rating, text_reiting);
		// Exactly one of the 23 promo buttons is handled per call. The && short-circuits, so
		// GUI.Button is neither drawn nor checked unless adv_num matches, and adv_num always lies
		// between 1 and 23. All 23 share one rect in the top-left corner, 300 design pixels
		// square.
		if (adv_num == 1 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_01)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_01.html");
		}
		if (adv_num == 2 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_02)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_02.html");
		}
		if (adv_num == 3 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_03)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_03.html");
		}
		if (adv_num == 4 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_04)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_04.html");
		}
		if (adv_num == 5 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_05)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_05.html");
		}
		if (adv_num == 6 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_06)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_06.html");
		}
		if (adv_num == 7 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_07)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_07.html");
		}
		if (adv_num == 8 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_08)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_08.html");
		}
		if (adv_num == 9 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_09)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_09.html");
		}
		if (adv_num == 10 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_10)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_10.html");
		}
		if (adv_num == 11 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_11)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_11.html");
		}
		if (adv_num == 12 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_12)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_12.html");
		}
		if (adv_num == 13 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_13)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_13.html");
		}
		if (adv_num == 14 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_14)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_14.html");
		}
		if (adv_num == 15 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_15)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_15.html");
		}
		if (adv_num == 16 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_16)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_16.html");
		}
		if (adv_num == 17 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_17)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_17.html");
		}
		if (adv_num == 18 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_18)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_18.html");
		}
		if (adv_num == 19 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_19)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_19.html");
		}
		if (adv_num == 20 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_20)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_20.html");
		}
		if (adv_num == 21 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_21)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_21.html");
		}
		if (adv_num == 22 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_22)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_22.html");
		}
		// Uses "above 22" rather than "equal to 23", so this last branch catches every value the
		// first 22 branches miss.
		if (adv_num > 22 && UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale, 10 * scale, 150 * scale * 2, 150 * scale * 2), string.Empty, adv_23)) {
			UnityEngine.Application.OpenURL("http://chessgames.example/androidstatic/adv_23.html");
		}
	}
	if (menu_status == 1) {
		// Playing white sets player_wite to 1 and opens the level screen. The black button next to
		// it sets -1.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(20 * scale * 1.7f, 200 * scale * 1.7f, 258 * scale * 1.7f, 354 * scale * 1.7f), string.Empty, type_W)) {
			Global.new_game_poz = 0;
			Global.player_wite = 1;
			menu_status = 2;
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 298 * scale * 1.7f, 200 * scale * 1.7f, 258 * scale * 1.7f, 354 * scale * 1.7f), string.Empty, type_B)) {
			Global.new_game_poz = 0;
			Global.player_wite = -1;
			menu_status = 2;
		}
		// Opens the puzzle grid on whatever page list_next still holds.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 278 * scale * 1.7f, 200 * scale * 1.7f, 258 * scale * 1.7f, 354 * scale * 1.7f), string.Empty, type_Zadachnik)) {
			menu_status = 5;
		}
		// Skips the level screen entirely. It sets online and clears game_over and to_menu before
		// loading loby.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 40 * scale * 1.7f, 200 * scale * 1.7f, 258 * scale * 1.7f, 354 * scale * 1.7f), string.Empty, type_2pl)) {
			Global.new_game_poz = 3;
			Global.online = true;
			Global.game_over = false;
			Global.to_menu = false;
			UnityEngine.Application.LoadLevel("loby");
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 339 * scale * 2 / 2, UnityEngine.Screen.height - 130 * scale * 2, 339 * scale * 2, 110 * scale * 2), string.Empty, Go_back)) {
			menu_status = 0;
		}
	}
	// Wrapping runs at the top of each call, before any level button is drawn. An arrow press that
	// leaves 0 or 6 is therefore turned into 5 or 1 before it is ever shown.
	if (menu_status == 2) {
		if (Num_scill > 5) {
			Num_scill = 1;
		}
		if (Num_scill < 1) {
			Num_scill = 5;
		}
		if (Num_scill == 50) {
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 488 * scale / 2 * 1.7f, 100 * scale, 488 * scale * 1.7f, 484 * scale * 1.7f), string.Empty, Skill_1);
		}
		// Only the button for the current level is drawn, each with its own style. A press bumps
		// the play count, saves the level and the count, and flushes PlayerPrefs with Save before
		// loading preloud. The skins read here were written back in Start.
		if (Num_scill == 1 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 488 * scale / 2 * 1.7f, 100 * scale, 488 * scale * 1.7f, 484 * scale * 1.7f), string.Empty, Skill_2)) {
			Global.game_play_num = 1;
			Global.game_plays_count = Global.game_plays_count + 1;
			Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
			Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
			UnityEngine.PlayerPrefs.SetInt("Num_scill", Num_scill);
			UnityEngine.PlayerPrefs.SetInt("GPC", Global.game_plays_count);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel("preloud");
		}
		if (Num_scill == 2 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 488 * scale / 2 * 1.7f, 100 * scale, 488 * scale * 1.7f, 484 * scale * 1.7f), string.Empty, Skill_3)) {
			Global.game_play_num = 1;
			Global.game_plays_count = Global.game_plays_count + 1;
			Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
			Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
			UnityEngine.PlayerPrefs.SetInt("Num_scill", Num_scill);
			UnityEngine.PlayerPrefs.SetInt("GPC", Global.game_plays_count);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel("preloud");
		}
		if (Num_scill == 3 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 488 * scale / 2 * 1.7f, 100 * scale, 488 * scale * 1.7f, 484 * scale * 1.7f), string.Empty, Skill_4)) {
			Global.game_play_num = 1;
			Global.game_plays_count = Global.game_plays_count + 1;
			Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
			Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
			UnityEngine.PlayerPrefs.SetInt("Num_scill", Num_scill);
			UnityEngine.PlayerPrefs.SetInt("GPC", Global.game_plays_count);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel("preloud");
		}
		if (Num_scill == 4 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 488 * scale / 2 * 1.7f, 100 * scale, 488 * scale * 1.7f, 484 * scale * 1.7f), string.Empty, Skill_5)) {
			Global.game_play_num = 1;
			Global.game_plays_count = Global.game_plays_count + 1;
			Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
			Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
			UnityEngine.PlayerPrefs.SetInt("Num_scill", Num_scill);
			UnityEngine.PlayerPrefs.SetInt("GPC", Global.game_plays_count);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel("preloud");
		}
		if (Num_scill == 5 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 488 * scale / 2 * 1.7f, 100 * scale, 488 * scale * 1.7f, 484 * scale * 1.7f), string.Empty, Skill_6)) {
			Global.game_play_num = 1;
			Global.game_plays_count = Global.game_plays_count + 1;
			Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
			Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
			UnityEngine.PlayerPrefs.SetInt("Num_scill", Num_scill);
			UnityEngine.PlayerPrefs.SetInt("GPC", Global.game_plays_count);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel("preloud");
		}
		// The arrows change only Num_scill. The mapping below updates glubina_proscheta in the
		// same call: level 3 plus a right press gives 4 and depth 4.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(70 * scale * 2, 370 * scale, 118 * scale * 2, 133 * scale * 2), string.Empty, to_left)) {
			Num_scill = Num_scill - 1;
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 208 * scale * 2, 370 * scale, 118 * scale * 2, 133 * scale * 2), string.Empty, to_right)) {
			Num_scill = Num_scill + 1;
		}
		// Re-run on every call, so glubina_proscheta already matches the level on display by the
		// time a level button is pressed.
		if (Num_scill == 1) {
			Global.glubina_proscheta = 0;
		}
		if (Num_scill == 2) {
			Global.glubina_proscheta = 1;
		}
		if (Num_scill == 3) {
			Global.glubina_proscheta = 3;
		}
		if (Num_scill == 4) {
			Global.glubina_proscheta = 4;
		}
		if (Num_scill == 5) {
			Global.glubina_proscheta = 5;
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 339 * scale * 2 / 2, UnityEngine.Screen.height - 130 * scale * 2, 339 * scale * 2, 110 * scale * 2), string.Empty, Go_back)) {
			menu_status = 1;
		}
	}
	// Drawn after fon_, so fon_2 covers it on this screen.
	if (menu_status == 5) {
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), fon_2);
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 339 * scale * 2 / 2, UnityEngine.Screen.height - 130 * scale * 2, 339 * scale * 2, 110 * scale * 2), string.Empty, Go_back)) {
			menu_status = 1;
		}
		// The right arrow shows only while puzzles remain beyond this page. With max_z 40, pages 0
		// and 1 show it (40 and 25 are above 15), and page 2 does not (10), since it already holds
		// puzzles 31 to 40.
		if (Global.max_z - list_next * 15 > 15) {
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 128 * scale * 2, 470 * scale, 118 * scale * 2, 133 * scale * 2), string.Empty, to_right)) {
				list_next++;
			}
		}
		// The left arrow is hidden on page 0, so list_next never goes negative.
		if (list_next > 0) {
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(10 * scale * 2, 470 * scale, 118 * scale * 2, 133 * scale * 2), string.Empty, to_left)) {
				list_next--;
			}
		}
		// A grid of 3 rows by 5 columns. The zero-based index is col + 5*row + 15*list_next, and
		// the label shows that index plus one: row 1, column 2 on page 1 is index 22, labelled 23.
		for (int row = 0; row < 3; row++) {
			for (int col = 0; col < 5; col++) {
				// Cells past max_z are not drawn at all, so the last page can be partly empty.
				if (Global.max_z >= (col + (row * 5)) + (15 * list_next) + 1) {
					// Puzzles numbered above Zadachnik_open are drawn with podlozka_zadach_off,
					// and pressing them does nothing.
					if (Global.Zadachnik_open >= (col + (row * 5)) + (15 * list_next) + 1) {
						// The x position is width/2 minus 725*scale, plus 290*scale per column; y
						// steps 300*scale per row. Each 270*scale cell leaves a 20*scale gap to
						// the next.
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (1450 - (580 * col)) * scale / 2, (100 + (300 * row)) * scale, 270 * scale, 270 * scale), string.Empty + ((col + (row * 5)) + (15 * list_next) + 1), podlozka_zadach)) {
							// num_line is the zero-based index into lines_z, and lines_game takes
							// the text of that line.
							Global.num_line = (col + (row * 5)) + (15 * list_next);
							Global.lines_game = Global.lines_z[(col + (row * 5)) + (15 * list_next)];
							// Puzzles use fixed settings: glubina_proscheta 4,
							// JsJester.Js_maxDepth 2, and the player always white, whatever level
							// was chosen on screen 2.
							Global.glubina_proscheta = 4;
							JsJester.Js_maxDepth = 2;
							Global.new_game_poz = 2;
							Global.player_wite = 1;
							Global.game_plays_count = Global.game_plays_count + 1;
							UnityEngine.PlayerPrefs.SetInt("GPC", Global.game_plays_count);
							// game_play_num is 2 here, against 1 on the level and continue paths.
							Global.game_play_num = 2;
							Global.skin_figure = UnityEngine.PlayerPrefs.GetInt("Num_skyn");
							Global.skin_on = UnityEngine.PlayerPrefs.GetInt("Num_bk");
							UnityEngine.Application.LoadLevel("preloud");
						}
					}
					else if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (1450 - (580 * col)) * scale / 2, (100 + (300 * row)) * scale, 270 * scale, 270 * scale), string.Empty + ((col + (row * 5)) + (15 * list_next) + 1), podlozka_zadach_off)) {
					}
				}
			}
		}
	}
}
public virtual void Main() {
}
}
