/*
 * Runs one chess game scene in Unity: it builds the 3D board from template objects, moves piece
 * models to match the position held by C0, and draws the end-of-game screens. Update is the hub.
 * On the first frame it lays out the square planes, sets the start position and spawns the pieces.
 * On later frames it animates queued moves, advances the engine request state machine, tracks the
 * hovered square, handles take-back and new-game requests, and reads clicks. OnGUI raises
 * engineStatus from 1 to 2, turns the button_push codes into flags, and scores finished games.
 * Engines and the network script reply through SendMessage into EngineAnswer and the *Access
 * callbacks.
 */
using System;
using UnityEngine;

[Serializable]
public class Scriptings : MonoBehaviour
{
	public string Name = "Various javascripts";
	/// <summary>
	/// True until the first Update has built the board; Update, the save logic and the
	/// "Calculating..." check all test it.
	/// </summary>
	public bool FirstStart = true;
	public bool drawAnim;
	public bool setCamSide;
	public bool setCamTop = true;
	/// <summary>
	/// Light mode read by SetLamps: 0 turns on only Light1, 1 only Light2, 2 both.
	/// </summary>
	public int lightsValue = 1;
	/// <summary>
	/// Promotion choice used by DragDetect: 1 gives R, 2 gives B, 3 gives N, and any other value
	/// gives Q.
	/// </summary>
	public int toPromote;
	public int CameraX;
	public int CamXpre;
	public int CamSidepre = 1;
	/// <summary>
	/// Square of the currently selected own piece in board coordinates (already mirrored back when
	/// C0.c0_side is negative); empty when nothing is selected.
	/// </summary>
	public string drag1_at = "";
	/// <summary>
	/// Frames left in the lift animation of the selected piece; a new selection is accepted only
	/// while it is 0.
	/// </summary>
	public int drag1_animator;
	/// <summary>
	/// Frames left in the animation of the first queued move in C0.c0_moves2do; 0 means the next
	/// move has not started yet.
	/// </summary>
	public int move_animator;
	/// <summary>
	/// Square under the pointer to which the selected piece can legally move; empty when there is
	/// none.
	/// </summary>
	public string mouse_at = "";
	/// <summary>
	/// Status text. Its exact value drives the end-of-game branches in OnGUI, and its characters
	/// are parsed for the bonus hint in Update.
	/// </summary>
	public string message2show = "";
	/// <summary>
	/// Engine request state: 0 idle, 1 move needed (set by DoEngineMovements), 2 ready to send (set
	/// by OnGUI), 3 waiting for EngineAnswer or an *Access callback to reset it to 0.
	/// </summary>
	public int engineStatus;
	public bool gameover;
	public bool TakeBackFlag;
	public bool NewGameFlag;
	public int chess_strength = 3;
	/// <summary>
	/// Game logic object that holds the position, whose turn it is, the move list and the queue of
	/// moves still to animate; every method here reads or changes it.
	/// </summary>
	public c0_4unity_chess C0 = new c0_4unity_chess();
	public bool jsJesterAccessible;
	public bool usejsJester;
	public bool CraftyAccessible;
	public bool useCrafty;
	public bool RybkaAccessible;
	public bool useRybka;
	public bool StockfishAccessible;
	public bool useStockfish;
	public bool TcpAccessible = true;
	/// <summary>
	/// When true, player moves are also sent to Script4 as "from-to" text, and Resign/Draw buttons
	/// replace the local controls.
	/// </summary>
	public bool playTcp;
	/// <summary>
	/// The value 21 makes DoEngineMovements wait for the opponent move in Global.hod_player instead
	/// of asking an engine.
	/// </summary>
	public int statusTcp;
	public string TcpMessage = "";
	public Vector2 TcpMess_scrollPosition = Vector2.zero;
	public bool TcpResign;
	public bool TcpDraw;
	public bool TcpNextGame;
	public bool TcpModeCmd;
	public string TcpCmd = "";
	public bool TcpTakeBackWas;
	public int TcpPreMNr;
	public string TcpPreMCol = "";
	public float time_fps;
	public GUIStyle last_hod_text;
	public float x_pos;
	public float y_pos;
	public string hod_last = "";
	public string to_str_last;
	public string hod_back_last = "";
	public string hod_now_last = "";
	public string bonus_hod = "";
	public string bonus_n = "";
	public string bonus_l = "";
	public int bonis_light;
	public bool bonus_work;
	public bool bonus_work_2;
	public int b_hod;
	public string hod_b_v_l = "";
	public string hod_b_v_n = "";
	public int button_push;
	public Texture2D blackwins;
	public Texture2D whitewins;
	public Texture2D dravwins;
	public Texture2D Zadacha_wins;
	public Texture2D zadacha_zvezda;
	public GUIStyle continue_;
	public GUIStyle rev_;
	public Texture2D fon_;
	public Texture2D SHAH;
	public Texture2D SHAH_d;
	public Texture2D Disconect_;
	/// <summary>
	/// Screen height divided by 1280, recomputed every Update; every GUI rectangle is multiplied by
	/// it.
	/// </summary>
	public float scale;
	public float ScW;
	public float ScH;
	public AudioSource BL_;
	public AudioSource WH_;
	/// <summary>
	/// Seconds since the game ended. 0 marks the frame on which the result is scored; past 15 the
	/// result screen replaces the end banner.
	/// </summary>
	public float timer_end;
	public Texture2D fon_rate;
	public GUIStyle rate_me;
	public GUIStyle later;
	public GUIStyle newer;
	public GUIStyle rate_me2;
	public GUIStyle more_game;
	public GUIStyle twet_;
	public GUIStyle FB_;
	public Texture2D result_border;
	public GameObject wait_oponent;

	public virtual void obves()
	{
		// Button sized 232x246 design pixels at (50,100), scaled; it opens an external store page
		// and changes no game state.
		if (GUI.Button(new Rect(50 * scale, 100 * scale, 116 * scale * 2, 123 * scale * 2), "", rate_me2))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.valratia.chess");
		}
	}

	public virtual void rete_me()
	{
		// Full-screen prompt. Each of the three buttons sets Global.game_plays_count to a
		// different value (0, 5 or 10), and OnGUI reads that value on its next pass.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fon_rate);
		if (GUI.Button(new Rect((Screen.width / 2) - 0 * scale * 1.8f, Screen.height - 425 * scale * 1.8f, 208 * scale * 1.8f, 79 * scale * 1.8f), "", rate_me))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.valratia.chess");
			Global.game_plays_count = 0;
		}
		if (GUI.Button(new Rect((Screen.width / 2) + 0 * scale * 1.8f, Screen.height - 310 * scale * 1.8f, 208 * scale * 1.8f, 79 * scale * 1.8f), "", later))
		{
			Global.game_plays_count = 5;
		}
		if (GUI.Button(new Rect((Screen.width / 2) - 104 * scale * 1.8f, Screen.height - 165 * scale * 1.8f, 208 * scale * 1.8f, 79 * scale * 1.8f), "", newer))
		{
			Global.game_plays_count = 10;
		}
	}

	public virtual void OnGUI()
	{
		// Keeps the counter in a small range: any value above 6 except 10 drops back to 0, so 10
		// stays as a lasting value.
		if ((Global.game_plays_count > 6) && (Global.game_plays_count != 10))
		{
			Global.game_plays_count = 0;
		}
		// Code 1 comes from a click on the Bonus object in Update; setting bonus_work makes the
		// next Update ask the engine for a hint move.
		if (button_push == 1)
		{
			Global.go_move = false;
			bonus_work = true;
			button_push = 0;
		}
		// Only the player's own completed moves refresh hod_last, because c0_sidemoves must equal
		// c0_side; hod_last is then split into two squares for highlighting.
		Global.wite = C0.c0_side;
		if ((C0.c0_sidemoves == 1) && (C0.c0_side == 1))
		{
			hod_last = C0.c0_D_last_move_was();
		}
		if ((C0.c0_sidemoves == -1) && (C0.c0_side == -1))
		{
			hod_last = C0.c0_D_last_move_was();
		}
		if (hod_last.Length > 0)
		{
			// Assumes the last-move text starts with four square characters, for example "e2e4"
			// gives "e2" and "e4".
			hod_back_last = "" + hod_last[0] + hod_last[1];
			hod_now_last = "" + hod_last[2] + hod_last[3];
			Global.hod_vrag_o = hod_back_last;
			Global.hod_vrag_n = hod_now_last;
		}
		if (message2show.Length > 0)
		{
			GUI.depth = 10;
			// The exact status strings set by DoEngineMovements or Update select the branch; any
			// change to those texts must be made in both places.
			if (message2show == "Checkmate! 0:1")
			{
				Global.end_game_ = true;
				Global.sound = 0;
				// Runs once per finished game, because timer_end is raised right after. Example:
				// offline with Global.glubina_proscheta 3 adds 5 rating points.
				if (timer_end == 0)
				{
					if (Global.player_wite == 1)
					{
						if (!Global.online)
						{
							Global.rating += 2 + Global.glubina_proscheta;
						}
						if ((Global.online) && (Global.random_go_online))
						{
							Global.rating += 5;
						};
						if ((Global.online) && (!Global.random_go_online))
						{
							Global.rating += 10;
						}
					}
					else
					{
						// Global.new_game_poz of 2 is the puzzle mode, which keeps its data here.
						if (Global.new_game_poz != 2)
						{
							Global.delet_gm = true;
						}
					};
					Global.norm_game_win++;
				};
				timer_end += Time.deltaTime;
				// After 15 seconds, or sooner once a tap sets timer_end to 15, the banner gives
				// way to the result screen and the saved game is cleared.
				if (!(timer_end <= 15))
				{
					Global.game_lose_banner = true;
					PlayerPrefs.SetString("Save_Chess", "");
					// A counter of exactly -6 shows the prompt drawn by rete_me instead of the
					// result screen.
					if (Global.game_plays_count == -6)
					{
						rete_me();
					}
					else
					{
						if (Global.player_wite == 1)
						{
							Global.end_fb_game = true;
						}
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fon_);
						GUI.DrawTexture(new Rect(300 * scale, 200 * scale, 624 * scale * 1.7f, 540 * scale * 1.7f), blackwins);
						if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_)))
						{
							Application.LoadLevel("FB_Start_connect");
						}
						if (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_))
						{
							if (Global.online)
							{
								Global.to_menu = true;
								Application.LoadLevel("FB_Start_connect");
							}
							else
							{
								Application.LoadLevel("FB_Start_connect");
							}
						}
						if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 370 * scale * 1.5f, 250 * scale, 209 * scale * 2, 111 * scale * 2), "", rev_)))
						{
							// Code 4 is acted on further down in this same pass: it resets the
							// move state and reloads the "preloud" scene with new_game_poz 0.
							button_push = 4;
						}
						obves();
					}
				}
				else
				{
					if (Global.game_over)
					{
						// Global.game_over marks a game ended from outside, so the disconnect
						// image is drawn instead of the checkmate banner.
						GUI.DrawTexture(new Rect(Screen.width / 2 - 529 * scale * 2 / 2, Screen.height / 2 - 154 * scale * 2 / 2, 529 * scale * 2, 154 * scale * 2), Disconect_);
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width / 2 - 529 * scale * 2 / 2, Screen.height / 2 - 96 * scale * 2 / 2, 529 * scale * 2, 96 * scale * 2), SHAH);
					}
					if (Input.GetMouseButton(0))
					{
						// Input.mousePosition.y counts from the bottom of the screen, so only taps
						// above the bottom 190*scale pixels skip the wait.
						if (!(Input.mousePosition.y <= 190 * scale))
						{
							timer_end = 15;
						}
					}
				}
			}
			if (message2show == "Checkmate! 1:0")
			{
				Global.end_game_ = true;
				Global.sound = 0;
				if (timer_end == 0)
				{
					if (Global.player_wite == -1)
					{
						if (!Global.online)
						{
							Global.rating += 2 + Global.glubina_proscheta;
						}
						if ((Global.online) && (Global.random_go_online))
						{
							Global.rating += 5;
						};
						if ((Global.online) && (!Global.random_go_online))
						{
							Global.rating += 10;
						}
					}
					else
					{
						if (Global.new_game_poz != 2)
						{
							Global.delet_gm = true;
						}
					};
					Global.norm_game_win++;
				};
				timer_end += Time.deltaTime;
				if (!(timer_end <= 15))
				{
					Global.game_lose_banner = true;
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fon_);
					// Global.game_play_num of 2 is the puzzle mode; a win there goes to the next
					// puzzle line instead of the normal result screen.
					if (Global.game_play_num != 2)
					{
						if (Global.game_plays_count == -6)
						{
							rete_me();
						}
						else
						{
							if (Global.player_wite == 1)
							{
								Global.end_fb_game = true;
							}
							PlayerPrefs.SetString("Save_Chess", "");
							GUI.DrawTexture(new Rect(300 * scale, 200 * scale, 624 * scale * 1.7f, 540 * scale * 1.7f), whitewins);
							if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_)))
							{
								Application.LoadLevel("FB_Start_connect");
							}
							if (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_))
							{
								if (Global.online)
								{
									Global.to_menu = true;
									Application.LoadLevel("FB_Start_connect");
								}
								else
								{
									Application.LoadLevel("FB_Start_connect");
								}
							}
							if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 370 * scale * 1.5f, 250 * scale, 209 * scale * 2, 111 * scale * 2), "", rev_)))
							{
								button_push = 4;
							}
							obves();
						}
					}
					else
					{
						if (Global.game_plays_count == -6)
						{
							rete_me();
						}
						else
						{
							if (Global.player_wite != 1)
							{
								Global.end_fb_game = true;
							}
							GUI.DrawTexture(new Rect(300 * scale, 200 * scale, 624 * scale * 1.7f, 540 * scale * 1.7f), Zadacha_wins);
							if (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_))
							{
								// Moves to the next puzzle. It unlocks one more entry, saves the
								// unlock count, loads the FEN from Global.lines_z[num_line], and
								// reloads "preloud" as puzzle mode with the player as White.
								Global.rating += 5;
								Global.zadachnik_game_win++;
								Global.Zadachnik_open++;
								Global.num_line++;
								PlayerPrefs.SetInt("Zadachnik_open", Global.Zadachnik_open);
								PlayerPrefs.Save();
								// num_line has just been raised, so this indexes the next line;
								// past the end of lines_z it would throw.
								Global.lines_game = Global.lines_z[Global.num_line];
								JsJester.Js_maxDepth = 6;
								Global.new_game_poz = 2;
								Global.player_wite = 1;
								Global.game_play_num = 2;
								Global.skin_figure = PlayerPrefs.GetInt("Num_skyn");
								Global.skin_on = PlayerPrefs.GetInt("Num_bk");
								Application.LoadLevel("preloud");
							}
							if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 370 * scale * 1.5f, 250 * scale, 209 * scale * 2, 111 * scale * 2), "", rev_)))
							{
								// The second button reloads with the same setup but leaves
								// num_line unchanged, so Global.lines_z[num_line] gives the
								// current line again.
								Global.Zadachnik_open++;
								PlayerPrefs.SetInt("Zadachnik_open", Global.Zadachnik_open);
								PlayerPrefs.Save();
								Global.lines_game = Global.lines_z[Global.num_line];
								JsJester.Js_maxDepth = 6;
								Global.new_game_poz = 2;
								Global.player_wite = 1;
								Global.game_play_num = 2;
								Global.skin_figure = PlayerPrefs.GetInt("Num_skyn");
								Global.skin_on = PlayerPrefs.GetInt("Num_bk");
								Application.LoadLevel("preloud");
							}
							if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_)))
							{
								Application.LoadLevel("FB_Start_connect");
							}
							if (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_))
							{
								if (Global.online)
								{
									Global.to_menu = true;
									Application.LoadLevel("FB_Start_connect");
								}
								else
								{
									Application.LoadLevel("FB_Start_connect");
								}
							}
							if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 370 * scale * 1.5f, 250 * scale, 209 * scale * 2, 111 * scale * 2), "", rev_)))
							{
								button_push = 4;
							}
							obves();
						}
					}
				}
				else
				{
					if (Global.game_over)
					{
						GUI.DrawTexture(new Rect(Screen.width / 2 - 529 * scale * 2 / 2, Screen.height / 2 - 154 * scale * 2 / 2, 529 * scale * 2, 154 * scale * 2), Disconect_);
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width / 2 - 529 * scale * 2 / 2, Screen.height / 2 - 96 * scale * 2 / 2, 529 * scale * 2, 96 * scale * 2), SHAH);
					}
					if (Input.GetMouseButton(0))
					{
						if (!(Input.mousePosition.y <= 190 * scale))
						{
							timer_end = 15;
						}
					}
				}
			}
			if (message2show == "Stalemate, draw 1/2-1/2")
			{
				Global.end_game_ = true;
				Global.sound = 0;
				if (timer_end == 0)
				{
					// Unlike the checkmate branches, a draw counts toward norm_game_win before the
					// side check; it gives the same rating award when player_wite is 1.
					Global.norm_game_win++;
					if (Global.player_wite == 1)
					{
						if (!Global.online)
						{
							Global.rating += 2 + Global.glubina_proscheta;
						}
						if ((Global.online) && (Global.random_go_online))
						{
							Global.rating += 5;
						};
						if ((Global.online) && (!Global.random_go_online))
						{
							Global.rating += 10;
						}
					}
					else
					{
						if (Global.new_game_poz != 2)
						{
							Global.delet_gm = true;
						}
					}
				};
				timer_end += Time.deltaTime;
				if (!(timer_end <= 15))
				{
					Global.game_lose_banner = true;
					PlayerPrefs.SetString("Save_Chess", "");
					if (Global.game_plays_count == -6)
					{
						rete_me();
					}
					else
					{
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fon_);
						GUI.DrawTexture(new Rect(300 * scale, 200 * scale, 624 * scale * 1.7f, 540 * scale * 1.7f), dravwins);
						if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_)))
						{
							Application.LoadLevel("FB_Start_connect");
						}
						if (GUI.Button(new Rect(Screen.width - 500 * scale * 1.5f, 550 * scale, 209 * scale * 3, 111 * scale * 3), "", continue_))
						{
							if (Global.online)
							{
								Global.to_menu = true;
								Application.LoadLevel("FB_Start_connect");
							}
							else
							{
								Application.LoadLevel("FB_Start_connect");
							}
						}
						if ((!Global.online) && (GUI.Button(new Rect(Screen.width - 370 * scale * 1.5f, 250 * scale, 209 * scale * 2, 111 * scale * 2), "", rev_)))
						{
							button_push = 4;
						}
						obves();
					}
				}
				else
				{
					// The draw banner shows SHAH_d, and the disconnect image is not used here.
					GUI.DrawTexture(new Rect(Screen.width / 2 - 529 * scale * 2 / 2, Screen.height / 2 - 96 * scale * 2 / 2, 529 * scale * 2, 96 * scale * 2), SHAH_d);
					if (Input.GetMouseButton(0))
					{
						if (!(Input.mousePosition.y <= 190 * scale))
						{
							timer_end = 15;
						}
					}
				}
			}
			// A lost puzzle shows only continue and retry buttons over the background, centred,
			// with no result image.
			if (Global.lose_zadacha)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fon_);
				if ((!Global.online) && (GUI.Button(new Rect(Screen.width / 2 - (209 * scale * 1.5f) / 2, 750 * scale, 209 * scale * 1.5f, 111 * scale * 1.5f), "", continue_)))
				{
					Application.LoadLevel("FB_Start_connect");
				}
				if ((!Global.online) && (GUI.Button(new Rect(Screen.width / 2 - (209 * scale * 1.5f) / 2, 950 * scale, 209 * scale * 1.5f, 111 * scale * 1.5f), "", rev_)))
				{
					button_push = 4;
				}
			}
			// DoEngineMovements sets 1 together with a non-empty message, so this block runs and
			// lets the next Update send the request. The engine is asked only after one GUI pass
			// has shown "Calculating...".
			if (engineStatus == 1)
			{
				engineStatus = 2;
			}
			if (playTcp)
			{
				if (GUI.Button(new Rect(20, 240, 100, 30), "Resign"))
				{
					TcpResign = true;
				}
				if (GUI.Button(new Rect(20, 280, 100, 30), "Offer/Acc.Draw"))
				{
					TcpDraw = true;
				}
			}
			else
			{
				// Code 2 comes from the TakeBack object click. The highlight squares are cleared
				// and RollBackAction does the undo once the animations have stopped.
				if (button_push == 2)
				{
					Global.go_move = false;
					hod_last = "";
					hod_back_last = "";
					hod_now_last = "";
					Global.hod_vrag_o = "";
					Global.hod_vrag_n = "";
					Global.bonus_o = "";
					Global.bonus_n = "";
					TakeBackFlag = true;
					button_push = 0;
				}
				if (button_push == 3)
				{
					// The load is requested first, but the field resets below still run in this
					// pass.
					Application.LoadLevel("FB_Start_connect");
					hod_last = "";
					hod_back_last = "";
					hod_now_last = "";
					Global.hod_vrag_o = "";
					Global.hod_vrag_n = "";
					Global.bonus_o = "";
					Global.bonus_n = "";
					NewGameFlag = true;
					button_push = 0;
				}
				if (button_push == 4)
				{
					Global.go_move = false;
					hod_last = "";
					hod_back_last = "";
					hod_now_last = "";
					Global.hod_vrag_o = "";
					Global.hod_vrag_n = "";
					Global.bonus_o = "";
					Global.bonus_n = "";
					TakeBackFlag = true;
					button_push = 0;
					Global.new_game_poz = 0;
					FirstStart = true;
					Application.LoadLevel("preloud");
				}
				// Engine choice toggles are drawn only for engines whose *Access callback reported
				// "YES"; their use* flags pick the branch in DoEngineMovements.
				if (jsJesterAccessible)
				{
					GUI.Box(new Rect(Screen.width - 130, 205, 120, 30), "");
					usejsJester = GUI.Toggle(new Rect(Screen.width - 110, 210, 90, 20), usejsJester, "script-code");
				}
				if (RybkaAccessible)
				{
					GUI.Box(new Rect(Screen.width - 130, 275, 120, 30), "");
					useRybka = GUI.Toggle(new Rect(Screen.width - 110, 280, 90, 20), useRybka, "or Rybka");
				}
				if (StockfishAccessible)
				{
					GUI.Box(new Rect(Screen.width - 130, 310, 120, 30), "");
					useStockfish = GUI.Toggle(new Rect(Screen.width - 110, 315, 90, 20), useStockfish, "or Stockfish");
				}
			}
			// Written on every GUI pass while a message is shown, so rating changes made above are
			// stored at once.
			PlayerPrefs.SetInt("reiting", Global.rating);
		}
	}

	public virtual void Start()
	{
		// The online scene starts by restoring the last move highlight from Global; this needs at
		// least four characters in Global.hod_player_last_podsvetka.
		if (Application.loadedLevelName == "Chess_scene_ONLINE")
		{
			hod_last = Global.hod_player_last_podsvetka;
			hod_back_last = "" + hod_last[0] + hod_last[1];
			hod_now_last = "" + hod_last[2] + hod_last[3];
			Global.hod_vrag_o = hod_back_last;
			Global.hod_vrag_n = hod_now_last;
		}
		Global.end_game_ = false;
		Global.game_lose_banner = false;
		Global.end_fb_game = false;
		// The search depth sent to every engine comes from Global.glubina_proscheta, read once
		// here.
		chess_strength = Global.glubina_proscheta;
		// The seven ScriptN objects are message targets only, so their meshes are hidden.
		GameObject.Find("Script1").renderer.enabled = false;
		GameObject.Find("Script2").renderer.enabled = false;
		GameObject.Find("Script3").renderer.enabled = false;
		GameObject.Find("Script4").renderer.enabled = false;
		GameObject.Find("Script5").renderer.enabled = false;
		GameObject.Find("Script6").renderer.enabled = false;
		GameObject.Find("Script7").renderer.enabled = false;
		// The first call just sets Light1 intensity; Update calls SetLamps(false) every frame
		// after that.
		SetLamps(true);
	}

	public virtual void Update()
	{
		if (Global.player_online && Global.online)
		{
			wait_oponent.active = false;
		}
		ScW = Screen.width;
		ScH = Screen.height;
		// The layout is designed for a height of 1280 pixels; for example, a 720-pixel screen
		// gives scale 0.5625.
		scale = ScH / 1280f;
		// An outside game end is turned into a checkmate result from the player colour, so OnGUI
		// shows the matching branch.
		if (Global.game_over)
		{
			gameover = true;
			if (Global.player_wite == 1)
			{
				message2show = "Checkmate! 1:0";
			}
			if (Global.player_wite == -1)
			{
				message2show = "Checkmate! 0:1";
			}
		}
		// Setting c0_side to 0 makes c0_sidemoves differ from c0_side, so DoEngineMovements asks
		// the engine for a move in the player's place; bonus_work_2 then waits for its reply.
		if (bonus_work)
		{
			C0.c0_side = 0;
			bonus_work_2 = true;
			bonus_work = false;
		}
		// Autosave: when it is the player's turn and the FEN differs from the saved one, the
		// position and colour are stored. Puzzle games and the first frame are skipped.
		if ((C0.c0_side == Global.player_wite) && (C0.c0_get_FEN() != PlayerPrefs.GetString("Save_Chess")) && (!FirstStart) && (Global.new_game_poz != 2) && (Global.game_play_num != 2))
		{
			if (Global.sound == 1)
			{
				WH_.Play();
			}
			PlayerPrefs.DeleteKey("Save_Chess");
			PlayerPrefs.SetString("Save_Chess", C0.c0_get_FEN());
			PlayerPrefs.SetInt("Save_wite", Global.player_wite);
			PlayerPrefs.Save();
		}
		// A sound plays when the engine starts thinking; in puzzle mode Global.hod_zadacha moves
		// from 0 to 1 and stays there.
		if ((message2show == "Calculating...") && (Global.hod_zadacha == 0) && (!FirstStart))
		{
			if (Global.sound == 1)
			{
				BL_.Play();
			}
			if (Global.game_play_num == 2)
			{
				Global.hod_zadacha = 1;
			}
		}
		if (message2show != "Checkmate! 0:1" || message2show != "Checkmate! 1:0" || message2show != "Stalemate, draw 1/2-1/2")
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (!Global.online)
				{
					RaycastHit hit = default;
					// Only offline games take clicks on the TakeBack and Bonus objects, and only
					// when Global.opt_game is false. The hit object must have a rigidbody.
					if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000) && (hit.rigidbody != null) && (!Global.opt_game))
					{
						if (hit.collider.gameObject.name == "TakeBack")
						{
							timer_end = 0;
							if (Global.game_play_num == 2)
							{
								Global.hod_zadacha = -1;
							}
							button_push = 2;
						}
						if (hit.collider.gameObject.name == "Bonus")
						{
							button_push = 1;
						}
					}
				}
			}
		}
		SetLamps(false);
		// new_game_poz picks the start FEN: 1 is the saved game, 2 a puzzle line with engine depth
		// 2, 3 a line without the depth change; otherwise c0_start_FEN keeps its current value.
		if (FirstStart)
		{
			PlanesOnBoard();
			TransformVisualAllToH1();
			if (Global.new_game_poz == 1)
			{
				C0.c0_start_FEN = PlayerPrefs.GetString("Save_Chess");
			}
			if (Global.new_game_poz == 2)
			{
				C0.c0_start_FEN = Global.lines_game;
				JsJester.Js_maxDepth = 2;
			}
			if (Global.new_game_poz == 3)
			{
				C0.c0_start_FEN = Global.lines_game;
			}
			// The side must be set before c0_set_start_position and before the pieces are spawned,
			// because PiecePosition mirrors squares when c0_side is negative.
			C0.c0_side = Global.player_wite;
			C0.c0_waitmove = false;
			C0.c0_set_start_position("");
		}
		else
		{
			Global.save_doska_ = C0.c0_get_FEN();
		}
		// Order matters: animation consumes queued moves before DoEngineMovements checks whether
		// the queue is empty, and RollBackAction runs only once both are idle.
		DoPieceMovements();
		DoEngineMovements();
		MouseMovement();
		RollBackAction();
		if (FirstStart)
		{
			// On the first frame the pieces are spawned from the templates before the templates
			// are hidden, and the active particle copies are made. Clicks are read only from the
			// second frame on.
			position2board();
			HideBlankPieces();
			CreateActiveParticles();
			FirstStart = false;
		}
		else
		{
			DragDetect();
		}
		// Reads the engine's hint from a status message at least 16 characters long, with squares
		// at 11-12 and 14-15. This matches the form EngineAnswer builds for the reply with the
		// ten-character prefix, where a dash stands at 13.
		if (bonus_work_2 && message2show.Length >= 16)
		{
			bonus_hod = "" + message2show[11] + message2show[12] + message2show[14] + message2show[15];
			print(message2show.Length);
			print(message2show);
			print(bonus_hod);
			bonis_light = bonus_hod.Length;
			if (bonis_light > 0)
			{
				// For example, bonus_hod "g1f3" gives bonus_l "g1" and bonus_n "f3"; these are
				// published for highlighting.
				bonus_l = "" + bonus_hod[0] + bonus_hod[1];
				bonus_n = "" + bonus_hod[2] + bonus_hod[3];
			}
			Global.bonus_o = bonus_l;
			Global.bonus_n = bonus_n;
			C0.c0_side = Global.player_wite;
			hod_last = "";
			hod_back_last = "";
			hod_now_last = "";
			Global.hod_vrag_o = "";
			Global.hod_vrag_n = "";
			// The hint move the engine made is undone through RollBackAction, which takes back
			// until it is the player's turn again.
			TakeBackFlag = true;
			b_hod = 0;
			bonus_work_2 = false;
		}
	}

	public virtual void SetLamps(bool first)
	{
		Light light1 = GameObject.Find("Light1").light;
		Light light2 = GameObject.Find("Light2").light;
		if (first)
		{
			// Only the intensity is set here; the enabled state is left for the first call with
			// false.
			light1.intensity = 0.738f;
		}
		else
		{
			bool light1Value = light1.enabled;
			bool light2Value = light2.enabled;
			// The start value is the current state, so a lightsValue outside 0-2 leaves both
			// lights as they are.
			if (lightsValue == 0)
			{
				light1Value = true;
				light2Value = false;
			}
			if (lightsValue == 1)
			{
				light1Value = false;
				light2Value = true;
			}
			if (lightsValue == 2)
			{
				light1Value = true;
				light2Value = true;
			}
			if (light1.enabled != light1Value)
			{
				light1.enabled = light1Value;
			}
			if (light2.enabled != light2Value)
			{
				light2.enabled = light2Value;
			}
			// The checks against 0.6 keep the change from repeating each frame. For example, 0.738
			// is halved to 0.369 in mode 2 and doubled back when the mode drops below 2.
			if ((lightsValue > 1) && (light1.intensity > 0.6f))
			{
				light1.intensity = light1.intensity * 0.5f;
			}
			if ((lightsValue < 2) && (light1.intensity < 0.6f))
			{
				light1.intensity = light1.intensity * 2;
			}
		}
	}

	public virtual string Revert_at(string ats)
	{
		// Mirrors a square through the board centre, flipping both file and rank: "a1" gives "h8",
		// and "e2" gives "d7". It is its own inverse.
		char a = Convert.ToChar(Convert.ToInt32('a') + (Convert.ToInt32('h') - Convert.ToInt32(ats[0])));
		string b = (9 - Convert.ToInt32(ats.Substring(1, 1))).ToString();
		return a + b;
	}

	public virtual void MouseMovement()
	{
		// Shows the move marker on the square under the pointer when the selected piece can
		// legally move there.
		GameObject MoveParticle_active = GameObject.Find("MoveParticle_active");
		// If not possible to calculate move from current drag position target
		if (!drawAnim || (drag1_at.Length == 0) || C0.c0_moving || (mouse_at.Length > 0 && drag1_at != mouse_at))
		{
			if (MoveParticle_active != null)
			{
				MoveParticle_active.renderer.enabled = false;
			}
			mouse_at = "";
		}
		// If there is a drag position itself
		if ((drag1_at.Length > 0) && (!C0.c0_moving))
		{
			RaycastHit bgo = default;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out bgo, 1000) && (bgo.rigidbody != null))
			{
				string vat = "";
				for (int i = 0; i < 8; i++)
				{
					for (int n = 8; n > 0; n--)
					{
						// Finds the square by comparing each plane's position exactly with the hit
						// rigidbody position; this searches all 64 names each frame.
						string data1 = "plane_" + (Convert.ToChar(Convert.ToInt32('a') + i)) + (n.ToString());
						var plane = GameObject.Find(data1);
						if (plane != null)
						{
							if (plane.transform.position == bgo.rigidbody.position)
							{
 								vat = data1.Substring(6, 2);
							}
						}
					}
				}
				if (vat.Length > 0)
				{
					// Planes are named from the viewer's side, so when the player is Black the
					// name is mirrored into board coordinates.
					if (C0.c0_side < 0)
					{
						vat = Revert_at(vat);
					}
					if (mouse_at.Length == 0 || vat != mouse_at)
					{
						// If able to calculate move from drag pos to mouse current pos
						if (C0.c0_D_can_be_moved(drag1_at, vat))
						{
							mouse_at = vat;
							// The marker is moved even when drawAnim is false, but it becomes
							// visible only when drawAnim is true.
							MoveParticle_active.transform.position = PiecePosition("MoveParticle", vat);
							if (drawAnim)
							{
								MoveParticle_active.renderer.enabled = true;
							}
						}
					}
				}
			}
		}
	}

	public virtual void DragDetect()
	{
		// Runs only on the frame the button goes down. Online, it also waits until
		// Global.player_online is set.
		if (!Input.GetMouseButtonDown(0))
		{
			return;
		}
		if (!Global.player_online && Global.online)
		{
			return;
		}
		RaycastHit bgo = default;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out bgo, 1000) && (bgo.rigidbody != null) && (!C0.c0_moving) && (C0.c0_waitmove))
		{
			string vat = "";
			for (int i = 0; i < 8; i++)
			{
				for (int n = 8; n > 0; n--)
				{
					string data1 = "plane_" + (Convert.ToChar(Convert.ToInt32('a') + i)) + (n.ToString());
					var plane = GameObject.Find(data1);
					if (plane != null)
					{
						if (plane.transform.position == bgo.rigidbody.position)
						{
  							vat = data1.Substring(6, 2);
						}
					}
				}
			}
			if (vat.Length > 0)
			{
				if (C0.c0_side < 0)
				{
					vat = Revert_at(vat);
				}
				if (drag1_at.Length > 0)
				{
					// Hides the highlight plane of the previous selection; the square is mirrored
					// back to the plane's name when the player is Black.
					GameObject drag1_at_object = GameObject.Find("plane_" + ((C0.c0_side >= 0) ? (drag1_at) : (Revert_at(drag1_at))));
					if (drag1_at_object != null)
					{
						drag1_at_object.renderer.enabled = false;
					}
				}
				GameObject DragParticle_active = GameObject.Find("DragParticle_active");
				if (!drawAnim || (drag1_at.Length > 0))
				{
					DragParticle_active.renderer.enabled = false;
				}
				string piece = C0.c0_D_what_at(vat);
				// If there IS piece with current color
				if ((piece.Length > 0) && (piece.Substring(0, 1) == ((C0.c0_side <= 0) ? "b" : "w")))
				{
					if (drag1_animator == 0)
					{
						drag1_at = vat;
						if (drawAnim)
						{
							// GetTimeDelta(10, 3) is at least 10, so the lift animation lasts at
							// least ten frames.
							drag1_animator = GetTimeDelta(10, 3);
							DragParticle_active.transform.position = PiecePosition("DragParticle", vat);
							DragParticle_active.renderer.enabled = true;
						}
						else
						{
							GameObject drag1_at_object = GameObject.Find("plane_" + ((C0.c0_side >= 0) ? (drag1_at) : (Revert_at(drag1_at))));
							if (drag1_at_object != null)
							{
								drag1_at_object.renderer.enabled = true;
							}
						}
					}
				}
				else
				{
					// If there is no piece with current color
					string piece2promote = "Q";
					if (toPromote == 1)
					{
						piece2promote = "R";
					}
					else if (toPromote == 2)
					{
						piece2promote = "B";
					}
					else if (toPromote == 3)
					{
						piece2promote = "N";
					}
					// The promotion choice is given to C0 before the move, so a pawn reaching the
					// last rank becomes this piece.
					C0.c0_become_from_engine = piece2promote;
                    // If able to calculate move from drag pos to mouse current pos
                    if ((drag1_at.Length > 0) && C0.c0_D_can_be_moved(drag1_at, vat))
                    {
                        if (playTcp)
                        {
                            // The network message has the form "e2-e4"; a promotion other than
                            // queen adds "=R", "=B" or "=N", and a queen adds nothing.
                            GameObject.Find("Script4").SendMessage("Movement", drag1_at + "-" + vat + ((piece2promote == "Q") ? "" : "=" + piece2promote));
                        }
                      	Global.bonus_o = "";
                        Global.bonus_n = "";
                        C0.c0_move_to(drag1_at, vat);
                        // The turn is passed by negating c0_sidemoves by hand after c0_move_to;
                        // EngineAnswer and DoEngineMovements do the same.
                        C0.c0_sidemoves = -C0.c0_sidemoves;
                    }
                }
            }
        }
    }

	public virtual void PlanesOnBoard()
	{
		GameObject plane_SHAH = null;
		// Clones plane_a8 into the other 62 squares. The offsets come from the a8-to-h1 distance
		// split into 7 steps, so file index 7 and rank 1 land on h1's x and z.
		GameObject a1 = GameObject.Find("plane_a8");
		GameObject h1 = GameObject.Find("plane_h1");
		float x_delta = (h1.transform.position.x - a1.transform.position.x) / 7;
		float y_delta = (h1.transform.position.y - a1.transform.position.y) / 7;
		float z_delta = (h1.transform.position.z - a1.transform.position.z) / 7;
		for (int vv = 0; vv < 8; vv++)
		{
			for (int n = 8; n > 0; n--)
			{
				string plane_name = "plane_" + (Convert.ToChar(Convert.ToInt32('a') + vv)) + (n.ToString());
				if ((plane_name != "plane_a8") && (plane_name != "plane_h1"))
				{
					// The vertical offset grows with the diagonal distance from a8 instead of
					// stepping linearly.
					plane_SHAH = (GameObject)UnityEngine.Object.Instantiate(a1,
						a1.transform.position + new Vector3(x_delta * vv, y_delta * Mathf.Sqrt(Mathf.Pow(vv, 2) + Mathf.Pow(8 - n, 2)), z_delta * (8 - n)),
						a1.transform.rotation);
					plane_SHAH.name = plane_name;
				}
			}
		}
	}

	/// <summary>
	/// Moves each template model from the square it starts on to h1, so that PiecePosition can
	/// measure every square from h1. Two templates use the same square e1.
	/// </summary>
	public virtual void TransformVisualAllToH1()
	{
		TransformVisualPieceToH1("bishop", "f1");
		TransformVisualPieceToH1("queen", "d1");
		TransformVisualPieceToH1("king", "e1");
		TransformVisualPieceToH1("knight", "g1");
		TransformVisualPieceToH1("oponents_knight", "g3");
		TransformVisualPieceToH1("pawn", "h2");
		TransformVisualPieceToH1("DragParticle", "e1");
		TransformVisualPieceToH1("MoveParticle", "c3");
	}

	public virtual void TransformVisualPieceToH1(string piecetype, string piece_from)
	{
		// Particle templates are found at the root; piece templates are under chessboard_min2.
		GameObject go = GameObject.Find((piecetype.IndexOf("Particle") < 0) ? ("chessboard_min2/" + piecetype) : (piecetype));
		GameObject a8 = GameObject.Find("black_rook_scaled_a8");
		GameObject h1 = GameObject.Find("white_rook_scaled_h1");
		float x_delta = (h1.transform.position.x - a8.transform.position.x) / 7;
		float y_delta = (h1.transform.position.y - a8.transform.position.y) / 7;
		float z_delta = (h1.transform.position.z - a8.transform.position.z) / 7;
		int xtr = Convert.ToInt32(piece_from[0]) - Convert.ToInt32('a');
		int ytr = Convert.ToInt32(piece_from.Substring(1, 1));
		// For example, the king from "e1" has xtr 4 and ytr 1, so it moves 3 x steps and 0 z
		// steps.
		go.transform.position = go.transform.position + new Vector3(x_delta * (7 - xtr), y_delta * Mathf.Sqrt(Mathf.Pow(7 - xtr, 2) + Mathf.Pow(ytr - 1, 2)), z_delta * (ytr - 1));
	}

	public virtual void HideBlankPieces()
	{
		// The templates stay in the scene as clone sources for CreatePiece and PiecePosition, but
		// are hidden.
		GameObject.Find("black_rook_scaled_a8").renderer.enabled = false;
		GameObject.Find("white_rook_scaled_h1").renderer.enabled = false;
		GameObject.Find("chessboard_min2/pawn").renderer.enabled = false;
		GameObject.Find("chessboard_min2/knight").renderer.enabled = false;
		GameObject.Find("chessboard_min2/oponents_knight").renderer.enabled = false;
		GameObject.Find("chessboard_min2/bishop").renderer.enabled = false;
		GameObject.Find("chessboard_min2/rook").renderer.enabled = false;
		GameObject.Find("chessboard_min2/queen").renderer.enabled = false;
		GameObject.Find("chessboard_min2/king").renderer.enabled = false;
		GameObject.Find("MoveParticle").renderer.enabled = false;
		GameObject.Find("DragParticle").renderer.enabled = false;
	}

	public virtual void CreateActiveParticles()
	{
		GameObject move_pattern = GameObject.Find("MoveParticle");
		GameObject drag_pattern = GameObject.Find("DragParticle");
		// The visible markers are copies named *_active; MouseMovement and DragDetect find them by
		// these names.
		GameObject particle_active = (GameObject)UnityEngine.Object.Instantiate(move_pattern, move_pattern.transform.position, move_pattern.transform.rotation);
		particle_active.name = "MoveParticle_active";
		GameObject dragParticle_active = (GameObject)UnityEngine.Object.Instantiate(drag_pattern, drag_pattern.transform.position, drag_pattern.transform.rotation);
		dragParticle_active.name = "DragParticle_active";
	}

	public virtual void CreatePiece(string piece_color, string piecetype, string piece_at)
	{
		GameObject piece1 = null;
		GameObject piece2 = GameObject.Find("chessboard_min2/" + piecetype);
		var position = PiecePosition(piecetype, piece_at);
		// Each piece object is named "piece_" plus its square. DoPieceMovements, RollBackAction
		// and the drag animation find pieces only by this name.
		piece1 = (GameObject)UnityEngine.Object.Instantiate(piece2, position, piece2.transform.rotation);
		piece1.name = "piece_" + piece_at;
		// Colour comes from the material of one of the two reference rooks.
		piece1.renderer.material = GameObject.Find((piece_color == "b") ? "black_rook_scaled_a8" : "white_rook_scaled_h1").renderer.material;
		piece1.renderer.enabled = true;
	}

	public virtual Vector3 PiecePosition(string piecetype, string piece_at)
	{
		GameObject a8 = GameObject.Find("black_rook_scaled_a8");
		GameObject h1 = GameObject.Find("white_rook_scaled_h1");
		float x_delta = (h1.transform.position.x - a8.transform.position.x) / 7;
		float y_delta = (h1.transform.position.y - a8.transform.position.y) / 7;
		float z_delta = (h1.transform.position.z - a8.transform.position.z) / 7;
		float rotateX_delta = -(h1.transform.rotation.x - a8.transform.rotation.x) / 7;
		float rotateY_delta = -(h1.transform.rotation.y - a8.transform.rotation.y) / 7;
		float rotateZ_delta = -(h1.transform.rotation.z - a8.transform.rotation.z) / 7;

		GameObject sourcepiece = GameObject.Find((piecetype.IndexOf("Particle") < 0) ? ("chessboard_min2/" + piecetype) : (piecetype));
		int xtr = Convert.ToInt32(piece_at[0]) - Convert.ToInt32('a');
		int ytr = Convert.ToInt32(piece_at.Substring(1, 1));
		// When the player is Black, the board is drawn rotated, so the square is mirrored the same
		// way as in Revert_at.
		if (C0.c0_side < 0)
		{
			xtr = 7 - xtr;
			ytr = 9 - ytr;
		}
		int xtrr = 7 - xtr;
		int ytrr = ytr - 1;
		// Measures from the template's h1 position; for example, a8 gives xtrr 7 and ytrr 7, so
		// seven steps back along x and z. The height uses 0.6 of the step times the diagonal
		// distance.
		return sourcepiece.transform.position + new Vector3(-x_delta * xtrr, -y_delta * 0.6f * Mathf.Sqrt(Mathf.Pow(xtrr, 2) + Mathf.Pow(ytrr, 2)), -z_delta * ytrr);
	}

	public virtual void position2board()
	{
		string position = C0.c0_position;
		// c0_position is read in steps of five characters: colour, piece letter and two square
		// characters at offsets 0-3.
		for (int i1 = 0; position.Length > i1; i1 += 5)
		{
			string color = position.Substring(i1, 1);
			string letter = position.Substring(i1 + 1, 1);
			string square = position.Substring(i1 + 2, 2);
			CreatePiece(color, piecelongtype(letter, color), square);
		}
	}

	public virtual string piecelongtype(string figure1, string color1)
	{
		string data1 = "";
		if (figure1 == "p")
		{
			data1 = "pawn";
		}
		else if (figure1 == "N")
		{
			// The "knight" model is used for knights of the player's own colour and
			// "oponents_knight" for the others. Unknown letters give an empty type.
			data1 = ((color1 == "w" && C0.c0_side > 0 || color1 == "b" && C0.c0_side < 0)) ? ("knight") : ("oponents_knight");
		}
		else if (figure1 == "B")
		{
			data1 = "bishop";
		}
		else if (figure1 == "R")
		{
			data1 = "rook";
		}
		else if (figure1 == "Q")
		{
			data1 = "queen";
		}
		else if (figure1 == "K")
		{
			data1 = "king";
		}
		return data1;
	}

	public virtual void DoPieceMovements()
	{
		if (drag1_animator > 0)
		{
			// Moves the selected piece by (5.5 - frames left) * 0.0006 each frame: with 10 frames
			// left it rises by 0.0027, and from 5 frames down it sinks.
			float y = GameObject.Find("piece_" + (drag1_at)).transform.position.y - ((5.5f - drag1_animator) * 0.0006f);
			var position = GameObject.Find("piece_" + (drag1_at)).transform.position;
			position.y = y;
			GameObject.Find("piece_" + (drag1_at)).transform.position = position;
			drag1_animator--;
		}
		if (C0.c0_moves2do.Length > 0)
		{
			if (move_animator > 0)
			{
				string movefrom = C0.c0_moves2do.Substring(0, 2);
				string moveto = C0.c0_moves2do.Substring(2, 2);
				// A queue entry is "from" and "to" squares, and may be followed by '[' and a
				// letter at index 5; such entries take seven characters in the queue, plain ones
				// take four.
				string promoteTo = ((C0.c0_moves2do.Length > 4) && (C0.c0_moves2do.Substring(4, 1) == "[")) ? (C0.c0_moves2do.Substring(5, 1)) : (" ");
				GameObject piece2move = GameObject.Find("piece_" + movefrom);
				// On promotion the board already holds the new piece at moveto, while the model
				// being moved is a pawn, so the type is forced to "p".
				string piecetype2move = ("QRBN".IndexOf(promoteTo) < 0) ? (C0.c0_D_what_at(moveto).Substring(1, 1)) : ("p");
				string piececolor2move = C0.c0_D_what_at(moveto).Substring(0, 1);
				string piecelongtyping = piecelongtype(piecetype2move, piececolor2move);
				var moveFrom_V3 = PiecePosition(piecelongtyping, movefrom);
				var moveTo_V3 = PiecePosition(piecelongtyping, moveto);
				// The position is interpolated from the start of the move: with 10 frames left it
				// is 1/10 of the way, and with 1 left it is 10/10.
				piece2move.transform.position = moveFrom_V3 + (moveTo_V3 - moveFrom_V3) / 10 * (11 - move_animator);
				if ((piecelongtyping.IndexOf("knight") >= 0) || ((promoteTo == "0") && (piecelongtyping == "rook")))
				{
					// Knights, and rooks marked "0", get a height offset on top of the
					// interpolated point, so it does not add up. For example, 10 frames left gives
					// (10 - 0 + 3) * 0.2 = 2.6.
					float y = piece2move.transform.position.y + ((move_animator - (5 - (move_animator <= 5 ? move_animator : 5)) + 3) * 0.2f);
					var position = piece2move.transform.position;
					position.y = y;
					piece2move.transform.position = position;
				}
				move_animator--;
				// A captured model is removed when three frames are left, or at once without
				// animation.
				if (!drawAnim || (move_animator == 3))
				{
					GameObject pieceTarget = GameObject.Find("piece_" + moveto);
					if (pieceTarget == null)
					{
						// A pawn that changes file onto an empty square captures en passant: the
						// model removed is on the target file and the origin rank.
						if ((piecelongtyping == "pawn") && (movefrom.Substring(0, 1) != moveto.Substring(0, 1)))
						{
							pieceTarget = GameObject.Find("piece_" + moveto.Substring(0, 1) + movefrom.Substring(1, 1));
							if (pieceTarget != null)
							{
								Destroy(pieceTarget);
							}
						}
					}
					else
					{
						Destroy(pieceTarget);
					}
				}
				if (move_animator == 0)
				{
					piece2move.name = "piece_" + (moveto);
					if ("QRBN".IndexOf(promoteTo) >= 0)
					{
						Destroy(piece2move);
						CreatePiece(piececolor2move, piecelongtype(promoteTo, piececolor2move), moveto);
					}
					// When the last queued move is done, c0_moving is cleared, which lets
					// selection, rollback and the engine check go ahead.
					C0.c0_moves2do = C0.c0_moves2do.Substring((promoteTo == " ") ? 4 : 7);
					if (C0.c0_moves2do.Length == 0)
					{
						C0.c0_moving = false;
					}
				}
			}
			else
			{
				// The first frame of a queued move only sets the frame count: 1 without animation,
				// at least 10 with it. Any lift in progress is stopped.
				move_animator = (!drawAnim) ? (1) : (GetTimeDelta(10, 4));
				drag1_animator = 0;
			}
		}
	}

	public virtual void DoEngineMovements()
	{
		// Recomputed every frame from the turn; DragDetect only takes moves while it is true.
		C0.c0_waitmove = (C0.c0_sidemoves == C0.c0_side);
		// Mate and stalemate are checked only when the engine is idle and the current move
		// animation has fewer than four frames left.
		if ((!gameover) && (engineStatus == 0) && (move_animator < 4))
		{
			if (C0.c0_D_is_check_to_king("w") || C0.c0_D_is_check_to_king("b"))
			{
				message2show = "Check+";
				Global.hod_player_last = C0.c0_D_last_move_was();
				if (C0.c0_D_is_mate_to_king("w"))
				{
					message2show = "Checkmate! 0:1";
					gameover = true;
				}
				if (C0.c0_D_is_mate_to_king("b"))
				{
					message2show = "Checkmate! 1:0";
					gameover = true;
				}
			}
			else if ((C0.c0_sidemoves > 0 && C0.c0_D_is_pate_to_king("w")) || (C0.c0_sidemoves < 0 && C0.c0_D_is_pate_to_king("b")))
			{
				Global.hod_player_last = C0.c0_D_last_move_was();
				message2show = "Stalemate, draw 1/2-1/2";
				gameover = true;
			}
		}
		// No new turn starts while moves are still queued for animation.
		if ((!gameover && (C0.c0_moves2do.Length == 0)) && (engineStatus == 0))
		{
			if (C0.c0_waitmove)
			{
				message2show = "Your move...";
				Global.who_move = true;
			}
			else if (C0.c0_sidemoves != C0.c0_side)
			{
				// In network play, the opponent's move comes from Global.hod_player as
				// "e2e4"-style text and is played here if legal.
				if (statusTcp == 21)
				{
					message2show = "Oponent's move";
					Global.who_move = false;
					Global.hod_player_last = C0.c0_D_last_move_was();
					if (Global.hod_player.Length > 0)
					{
						string hod_from = "" + Global.hod_player[0] + Global.hod_player[1];
						string hod_to = "" + Global.hod_player[2] + Global.hod_player[3];
						if (C0.c0_D_can_be_moved(hod_from, hod_to))
						{
							C0.c0_move_to(hod_from, hod_to);
							C0.c0_sidemoves = -C0.c0_sidemoves;
							engineStatus = 0;
						}
					}
				}
				else
				{
					message2show = "Calculating...";
					engineStatus = 1;
				}
			}
		}
		// The request goes to the chosen script by SetDeepLevel/JSSetDeep with the depth, followed
		// by either the move list or the FEN. Script1 is the fallback when no use flag is set.
		if (engineStatus == 2)
		{
			if (usejsJester)
			{
				GameObject.Find("Script7").SendMessage("SetDeepLevel", (chess_strength.ToString()));
				GameObject.Find("Script7").SendMessage("SetMovesList", (C0.c0_moveslist));
			}
			else if (useCrafty)
			{
				GameObject.Find("Script3").SendMessage("SetDeepLevel", (chess_strength.ToString()));
				GameObject.Find("Script3").SendMessage("SetRequestFEN", (C0.c0_get_FEN()));
			}
			else if (useRybka)
			{
				GameObject.Find("Script5").SendMessage("SetDeepLevel", (chess_strength.ToString()));
				GameObject.Find("Script5").SendMessage("SetRequestFEN", (C0.c0_get_FEN()));
			}
			else if (useStockfish)
			{
				GameObject.Find("Script6").SendMessage("SetDeepLevel", (chess_strength.ToString()));
				GameObject.Find("Script6").SendMessage("SetRequestFEN", (C0.c0_get_FEN()));
			}
			else
			{
				GameObject.Find("Script1").SendMessage("JSSetDeep", (chess_strength.ToString()));
				GameObject.Find("Script1").SendMessage("JSRequest", (C0.c0_get_FEN()));
			}
			// The state stays 3 until EngineAnswer or an *Access callback with a non-"YES" status
			// puts it back to 0.
			engineStatus = 3;
		}
	}

	public virtual void EngineAnswer(string answer)
	{
		var hod_eng = "";
		if (answer.Length > 0)
		{
			// "Jester:", "Crafty:", "Rybka:", "Stockfish:"
			if ((answer.Length > 6) && (answer.Substring(0, 7) == "Jester:"))
			{
				// Replies look like "Jester: e2e4", with an optional promotion letter at index 12.
				// The shown message gains a dash after the first square: "Jester: e2-e4".
				hod_eng = answer.Substring(8, 4);
				C0.c0_become_from_engine = answer.Length >= 13 ? answer.Substring(12, 1).ToUpper() : "Q";
				if (hod_eng.Length > 0)
				{
					message2show = answer.Substring(0, 10) + "-" + answer.Substring(10);
					C0.c0_move_to(hod_eng.Substring(0, 2), hod_eng.Substring(2, 2));
					C0.c0_sidemoves = -C0.c0_sidemoves;
				}
			}
			else if ((answer.Length > 6) && (answer.Substring(0, 7) == "Crafty:"))
			{
				// This reply form is converted by C0 for the side to move; a converted result
				// longer than four characters carries the promotion letter at index 5.
				hod_eng = C0.c0_from_Crafty_standard(answer.Substring(8), C0.c0_sidemoves <= 0 ? "b" : "w");
				if (hod_eng.Length > 0)
				{
					C0.c0_become_from_engine = hod_eng.Length > 4 ? hod_eng.Substring(5, 1) : "Q";
					message2show = answer;
					C0.c0_move_to(hod_eng.Substring(0, 2), hod_eng.Substring(2, 2));
					C0.c0_sidemoves = -C0.c0_sidemoves;
				}
			}
			else if ((answer.Length > 5) && (answer.Substring(0, 6) == "Rybka:"))
			{
				hod_eng = answer.Substring(7, 4);
				C0.c0_become_from_engine = answer.Length >= 12 ? answer.Substring(11, 1).ToUpper() : "Q";
				if (hod_eng.Length > 0)
				{
					message2show = answer.Substring(0, 9) + "-" + answer.Substring(9);
					C0.c0_move_to(hod_eng.Substring(0, 2), hod_eng.Substring(2, 2));
					C0.c0_sidemoves = -C0.c0_sidemoves;
				}
			}
			else if ((answer.Length > 9) && (answer.Substring(0, 10) == "Stockfish:"))
			{
				hod_eng = answer.Substring(11, 4);
				C0.c0_become_from_engine = answer.Length >= 16 ? answer.Substring(15, 1).ToUpper() : "Q";
				if (hod_eng.Length > 0)
				{
					message2show = answer.Substring(0, 13) + "-" + answer.Substring(13);
					C0.c0_move_to(hod_eng.Substring(0, 2), hod_eng.Substring(2, 2));
					C0.c0_sidemoves = -C0.c0_sidemoves;
				}
			}
			else
			{
				// Plain replies are "e2-e4", with the promotion letter at index 6 as in "e7-e8=Q".
				// They are played only if C0 finds them legal.
				C0.c0_become_from_engine = answer.Length <= 6 ? "Q" : answer.Substring(6, 1);
				if (C0.c0_D_can_be_moved(answer.Substring(0, 2), answer.Substring(3, 2)))
				{
					message2show = "My move is " + answer;
					C0.c0_move_to(answer.Substring(0, 2), answer.Substring(3, 2));
					C0.c0_sidemoves = -C0.c0_sidemoves;
				}
			}
		}
		// Every reply, even an empty or unplayable one, returns the state to idle. Then
		// DoEngineMovements asks again if it is still the engine's turn.
		engineStatus = 0;
	}

	public virtual void RollBackAction()
	{
		// Waits until no move is animating and it is the player's turn or the game is over, so
		// that no half-finished move is wiped.
		if (TakeBackFlag || NewGameFlag)
		{
			if (!C0.c0_moving && (C0.c0_moves2do.Length == 0))
			{
				if ((C0.c0_sidemoves == C0.c0_side) || gameover)
				{
					if ((drag1_animator == 0) && (move_animator == 0))
					{
						if (gameover)
						{
							gameover = false;
						}
						// All piece models are removed, and position2board rebuilds them from the
						// updated position.
						for (int v1 = 0; v1 < 8; v1++)
						{
							for (int n = 8; n > 0; n--)
							{
								string data1 = "piece_" + (Convert.ToChar(Convert.ToInt32('a') + v1)) + (n.ToString());
								GameObject data2 = GameObject.Find(data1);
								if (data2 != null)
								{
									Destroy(data2);
								}
							}
						}
						if (TakeBackFlag)
						{
							// A second take-back is made when the first leaves the engine to move.
							// This way undo always ends on the player's turn.
							C0.c0_take_back();
							if (C0.c0_sidemoves != C0.c0_side)
							{
								C0.c0_take_back();
							}
							TakeBackFlag = false;
						}
						if (NewGameFlag)
						{
							C0.c0_set_start_position("");
							C0.c0_sidemoves = 1;
							C0.c0_waitmove = false;
							C0.c0_side = Global.player_wite;
							C0.c0_waitmove = (C0.c0_side == C0.c0_sidemoves);
							NewGameFlag = false;
						}
						position2board();
					}
				}
			}
		}
	}

	public virtual int GetTimeDelta(int min_interval, int secs)
	{
		// Turns the frame time into a frame count. For example, a delta of 0.02 gives 0.0667,
		// which is cut to 0 at the decimal separator ('.' or ','), so the result is max(10, 0) =
		// 10.
		String String2 = (Time.deltaTime * min_interval / secs).ToString();
		int decimalPos = String2.IndexOf(".");
		if (decimalPos < 0)
		{
			decimalPos = String2.IndexOf(",");
		}
		int intString = Convert.ToInt32(decimalPos >= 0 ? String2.Substring(0, decimalPos) : String2);
		return Mathf.Max(min_interval, intString);
	}

	public virtual void jsJesterAccess(string status)
	{
		// Any status other than "YES" turns the engine off; if a request was pending, it is
		// dropped with an error message. The other three callbacks below follow the same rule.
		jsJesterAccessible = status == "YES";
		if (!jsJesterAccessible)
		{
			usejsJester = false;
			if (engineStatus > 0)
			{
				engineStatus = 0;
				message2show = "jsJestercall error";
			}
		}
	}

	public virtual void CraftyAccess(string status)
	{
		CraftyAccessible = status == "YES";
		if (!CraftyAccessible)
		{
			useCrafty = false;
			if (engineStatus > 0)
			{
				engineStatus = 0;
				message2show = "Craftycall error";
			}
		}
	}

	public virtual void RybkaAccess(string status)
	{
		RybkaAccessible = status == "YES";
		if (!RybkaAccessible)
		{
			useRybka = false;
			if (engineStatus > 0)
			{
				engineStatus = 0;
				message2show = "Rybkacall error";
			}
		}
	}

	public virtual void StockfishAccess(string status)
	{
		StockfishAccessible = status == "YES";
		if (!StockfishAccessible)
		{
			useStockfish = false;
			if (engineStatus > 0)
			{
				engineStatus = 0;
				message2show = "Stockfishcall error";
			}
		}
	}

	public virtual void OnApplicationQuit()
	{
	}

    public virtual void Main()
    {
    }
}
