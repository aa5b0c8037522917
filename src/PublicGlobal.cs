/*
 * Mirrors most of Global's static fields into public instance fields, so their current values
 * appear on a component in the Unity Inspector. Start keeps the object alive across scene loads,
 * and Update then copies each listed static into its V_ counterpart once per frame. The copy runs
 * one way only: edits to a V_ field are overwritten on the next frame and never reach Global. The
 * field initialisers repeat Global's defaults.
 */
using UnityEngine;

public class PublicGlobal : MonoBehaviour
{
	public string V_save_mach = "";
	
	public int V_skin_on = 1;
	public int V_player_wite = -1;
	public bool V_anim_off;
	
	public string V_hod_vrag_o = "";
	public string V_hod_vrag_n = "";
	
	public string V_bonus_o = "";
	public string V_bonus_n = "";
	
	public int V_wite = 1;
	public bool V_go_move = true;
	public int V_new_game_poz=0;
	
	/// <summary>
	/// After the first Update this refers to the same array as Global.lines_z, so changing an
	/// element through either name changes both.
	/// </summary>
	public string[] V_lines_z;
	public string V_lines_game;
	
	public float V_max_z;
	public int V_skin_figure = 2;
	public int V_game_play_num = 1;
	public int V_hod_zadacha=0;
	public bool V_lose_zadacha=false;
	public int V_zvezd_sum=0;
	public int V_sound=1;
	public int V_num_line = 0;
	public bool V_opt_game=false;
	public int V_Zadachnik_open=1;
	public bool V_game_lose_banner=false;
	public int V_norm_game_win;
	public int V_zadachnik_game_win;
	
	public int V_glubina_proscheta = 1;
	public bool V_online =false;
				
	public string V_hod_player = "";
	public string V_hod_player_last="";
	public int V_online_win=0;
	public bool V_game_over=false;
	public bool V_to_menu=false;
	public bool V_player_online=false;
	public string V_player_name="";
	
	public bool V_ConnectFB=false;
	public bool V_new_game_friend=false;
	public bool V_connect_game_friend=false;
	public string V_romm_bild="";
	public string V_romm_connect="";
	public int V_menu_st=0;
	public bool V_random_go_online=false;
	public int V_game_plays_count=0;
	public bool V_exit_online_game=false;
	public bool V_who_move;
	public bool V_end_fb_game=false;
	
	void Start () 
	{
		// Without this call, loading another scene would destroy the object, and the mirroring
		// would stop.
		DontDestroyOnLoad(gameObject);
	}
	
	
	/// <summary>
	/// Runs every frame while the component is enabled. A value written to Global later in the same
	/// frame appears here only on the next frame.
	/// </summary>
	void Update () 
	{
		
		// Strings are immutable, so copying the reference carries over the value with no shared
		// edits.
		V_save_mach = Global.save_mach;
		V_skin_on = Global.skin_on;
		V_player_wite = Global.player_wite;
		V_anim_off = Global.anim_off;
		
		V_hod_vrag_o = Global.hod_vrag_o;
		V_hod_vrag_n = Global.hod_vrag_n;
		V_bonus_o = Global.bonus_o;
		V_bonus_n = Global.bonus_n;
		V_wite = Global.wite;
		V_go_move = Global.go_move;
		V_new_game_poz = Global.new_game_poz;
		V_lines_z = Global.lines_z;
		
		V_lines_game = Global.lines_game;
		V_max_z = Global.max_z;
		V_skin_figure = Global.skin_figure;
		V_game_play_num = Global.game_play_num;
		V_hod_zadacha = Global.hod_zadacha;
		V_lose_zadacha = Global.lose_zadacha;
		V_zvezd_sum = Global.zvezd_sum;
		
		V_sound = Global.sound;
		V_num_line = Global.num_line;
		V_opt_game = Global.opt_game;
		V_Zadachnik_open = Global.Zadachnik_open;
		V_game_lose_banner = Global.game_lose_banner;
		V_norm_game_win = Global.norm_game_win;
		V_zadachnik_game_win = Global.zadachnik_game_win;
		
		V_glubina_proscheta = Global.glubina_proscheta;
		
		V_online = Global.online;
		V_hod_player = Global.hod_player;
		V_hod_player_last = Global.hod_player_last;
		V_online_win =Global.online_win;
		V_game_over = Global.game_over;
		V_to_menu = Global.to_menu;
		V_player_online =Global.player_online;
		V_player_name = Global.player_name;
		
		V_ConnectFB = Global.ConnectFB;
		V_new_game_friend = Global.new_game_friend;
		V_connect_game_friend = Global.connect_game_friend;
		V_romm_bild = Global.romm_bild;
		V_romm_connect = Global.romm_connect;
		V_menu_st = Global.menu_st;
		V_random_go_online = Global.random_go_online;
		V_game_plays_count = Global.game_plays_count;
		V_exit_online_game = Global.exit_online_game;
		// Neither class gives who_move an initialiser, so both start as false.
		V_who_move = Global.who_move;
		V_end_fb_game = Global.end_fb_game;
	}
}
