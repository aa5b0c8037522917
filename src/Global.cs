/*
 * Keeps the program's shared state in static fields, so any script can read or write them without
 * a reference to an instance. The values last for the whole run of the application, not just one
 * scene. Nothing here resets or guards them, so the last writer wins. PublicGlobal reads most of
 * them once per frame.
 */
using UnityEngine;

/// <summary>
/// The class derives from MonoBehaviour but declares only static members, so attaching it to an
/// object adds no state of its own.
/// </summary>
public class Global : MonoBehaviour
{
	public static string save_mach = "";
	
	public static int skin_on = 1;
	public static int player_wite = -1;
	public static bool anim_off;
	
	public static string hod_vrag_o = "";
	public static string hod_vrag_n = "";
	
	public static string bonus_o = "";
	public static string bonus_n = "";
	
	public static int wite = 1;
	public static bool go_move = true;
	public static int new_game_poz=0;
	
	/// <summary>
	/// This stays null until other code assigns an array, and any copy of this reference shares the
	/// same elements.
	/// </summary>
	public static string[] lines_z;
	public static string lines_game;
	
	public static float max_z;
	public static int skin_figure = 2;
	public static int game_play_num = 1;
	public static int hod_zadacha=0;
	public static bool lose_zadacha=false;
	public static int zvezd_sum=0;
	public static int sound=1;
	public static int num_line = 0;
	public static bool opt_game=false;
	public static int Zadachnik_open=1;
	public static bool game_lose_banner=false;
	public static int norm_game_win;
	public static int zadachnik_game_win;
	
	public static int glubina_proscheta = 1;
	public static bool online =false;
				
	public static string hod_player = "";
	public static string hod_player_last="";
	public static int online_win=0;
	public static bool game_over=false;
	public static bool to_menu=false;
	public static bool player_online=false;
	public static string player_name="";
	
	public static bool ConnectFB=false;
	public static bool new_game_friend=false;
	public static bool connect_game_friend=false;
	public static string romm_bild="";
	public static string romm_connect="";
	public static int menu_st=0;
	public static bool random_go_online=false;
	/// <summary>
	/// This field and random_name_opponent start as the string wait rather than empty, and
	/// PublicGlobal copies neither of them.
	/// </summary>
	public static string random_game="wait";
	public static string random_name_opponent="wait";
	public static int game_plays_count=0;
	public static bool exit_online_game=false;
	public static bool who_move;
	public static bool end_fb_game=false;
	public static bool left_online_game=false;
	
	/// <summary>
	/// PublicGlobal copies none of the fields from here to the end.
	/// </summary>
	public static int time;
	public static int frend_time=0;
	public static bool whis_my_game=false;
	public static bool my_game=false;
	public static int rating=0;
	public static int server_rating=0;
	
	public static bool end_game_=false;
	public static bool post_to_friend=false;
	public static bool delet_gm =false;
	public static string save_doska_="";
	public static string hod_player_last_podsvetka="";
	public static bool random_game_true=false;
}
