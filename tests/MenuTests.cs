// Splash, loading screen, lobby, menu, options, shared state and the Facebook loader, through the
// example's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a fresh Play and drives it with text commands. Do returns text that the
/// asserts search for level loads, drawn labels, buttons and opened links.
/// </summary>
public class MenuTests
{
	[Fact]
	public void SplashOpensTheMenuAfterThreeSecondsOrAtAKey()
	{
		var play = new Play();
		// The two waits straddle the three-second mark: after 2.9 s no level has loaded, and 0.2 s
		// later (3.1 s in all) the menu level must have loaded.
		Assert.DoesNotContain("level: FB_Start_connect", play.Do("wait 2.9"));
		Assert.Contains("level: FB_Start_connect", play.Do("wait 0.2"));
		// Restart goes back to the splash, so the key path is checked on its own, without the time
		// already spent on the timer path.
		play.Restart();
		Assert.Contains("level: FB_Start_connect", play.Do("key"));
	}

	[Fact]
	public void LoadingScreenShowsItsTextThenAButtonIntoTheGame()
	{
		var play = new Play();
		// The key skips the splash, then new game, the white side and the Skill_2 tile lead into
		// the loading level.
		play.Do("key", "click newgame", "click type_W", "click Skill_2");
		Assert.Contains("\"Loading, please wait.\"", play.Do("wait 2.5", "look"));
		// At 2.5 s the loading text is still up, and by 3.5 s it has been replaced by the button,
		// so the switch happens in between.
		var look = play.Do("wait 1", "look");
		Assert.DoesNotContain("Loading", look);
		Assert.Contains("button button", look);
		Assert.Contains("level: Chess_scene", play.Do("click button"));
	}

	[Fact]
	public void LobbyDrawsItsSpinnerAndCyclesTheConnectDots()
	{
		var play = new Play();
		var look = play.Do("key", "click newgame", "click type_2pl", "look");
		Assert.Contains("scene: loby", look);
		Assert.Contains("texture proces", look);
		Assert.Contains("\"Connect.\"", play.Do("wait 0.5", "look"));
		// After 0.5 s the spinner angle has fallen below -25, so it turns in the negative
		// direction as time passes.
		Assert.True(Play.Get<Loby_fon>("Loby_fon").rotAngle < -25);
		// After 2 s in all, four dots are shown, and another 0.52 s brings the text back to no
		// dots, so the count cycles instead of growing.
		Assert.Contains("\"Connect....\"", play.Do("wait 1.5", "look"));
		Assert.Contains("\"Connect\"", play.Do("wait 0.52", "look"));
	}

	[Fact]
	public void MainMenuShowsTheRatingContinueAndItsLinks()
	{
		var play = new Play();
		// The rating is read when the menu starts, so Restart is needed after setting it.
		PlayerPrefs.SetInt("reiting", 12);
		play.Restart();
		var look = play.Do("key", "look");
		Assert.Contains("\"Rating: 12\"", look);
		// With no saved game stored, the continue button is not drawn at all.
		Assert.DoesNotContain("continue_", look);
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.chess", play.Do("click rate_me"));
		Assert.Contains("open: http://www.chessgames.example/android.html", play.Do("click PJ"));
		// Which promo entry is drawn is not fixed, so its style name is read from what was drawn,
		// and the opened link is expected to be built from that name.
		var promo = Runtime.drawn.First(d => d.style.StartsWith("adv_")).style;
		Assert.Contains("open: http://chessgames.example/androidstatic/" + promo + ".html", play.Do("click " + promo));

		// A saved position, side and skill make continue_ appear. Continuing copies the side (-1)
		// and skill (3) into Global and sets new_game_poz to 1, so the game starts from the saved
		// FEN.
		PlayerPrefs.SetString("Save_Chess", "4k3/8/8/8/8/8/8/4K2R b K - 0 1");
		PlayerPrefs.SetInt("Save_wite", -1);
		PlayerPrefs.SetInt("Num_scill", 3);
		play.Restart();
		Assert.Contains("level: preloud", play.Do("key", "click continue_"));
		Assert.Equal(-1, Global.player_wite);
		Assert.Equal(3, Global.glubina_proscheta);
		Assert.Equal(1, Global.new_game_poz);
		// Waiting 3.1 s passes the loading delay, so the button exists to click.
		play.Do("wait 3.1", "click button");
		Assert.Equal("4k3/8/8/8/8/8/8/4K2R b K - 0 1", Play.Game.C0.c0_get_FEN());

		play.Restart();
		// Exit only sets Runtime.quit, so the test process keeps running and can check it.
		play.Do("key", "click exit");
		Assert.True(Runtime.quit);
	}

	[Fact]
	public void NewGameTakesASideThenASkillThatWraps()
	{
		var play = new Play();
		// Choosing black sets player_wite to -1 and opens the skill picker on Skill_2.
		Assert.Contains("button Skill_2", play.Do("key", "click newgame", "click type_B", "look"));
		Assert.Equal(-1, Global.player_wite);
		// The skill tiles wrap around: left from Skill_2 gives Skill_6 with glubina_proscheta 5,
		// and right from Skill_6 gives Skill_2 again.
		Assert.Contains("button Skill_6", play.Do("click to_left", "look"));
		Assert.Equal(5, Global.glubina_proscheta);
		Assert.Contains("button Skill_2", play.Do("click to_right", "look"));
		Assert.Contains("button Skill_3", play.Do("click to_right", "look"));
		// Picking Skill_3 loads the game and is expected to leave glubina_proscheta 1, Num_scill 2
		// and GPC 1.
		Assert.Contains("level: preloud", play.Do("click Skill_3"));
		Assert.Equal(1, Global.skin_on);
		Assert.Equal(1, Global.glubina_proscheta);
		Assert.Equal(2, PlayerPrefs.GetInt("Num_scill"));
		Assert.Equal(1, PlayerPrefs.GetInt("GPC"));
		// Once the game scene runs, the engine takes chess_strength 1 and side -1 from the chosen
		// skill and side.
		play.Do("wait 3.1", "click button", "wait 0.2");
		Assert.Equal(1, Play.Game.chess_strength);
		Assert.Equal(-1, Play.Game.C0.c0_side);
	}

	[Fact]
	public void PuzzleListPagesFifteenTilesAndLocksThoseNotOpen()
	{
		var play = new Play();
		// With Zadachnik_open set to 3, only tiles 1 to 3 use the plain style, and every other
		// tile uses the _off style.
		PlayerPrefs.SetInt("Zadachnik_open", 3);
		play.Restart();
		var look = play.Do("key", "click newgame", "click type_Zadachnik", "look");
		var tiles = Runtime.drawn.Where(d => d.style.StartsWith("podlozka_zadach")).ToList();
		Assert.Equal(15, tiles.Count);
		Assert.Equal(3, tiles.Count(d => d.style == "podlozka_zadach"));
		Assert.Contains("button to_right", look);
		look = play.Do("click to_right", "look");
		// The second page holds the remaining max_z - 15 puzzles, all locked, and has no right
		// arrow because it is the last page.
		Assert.Equal(Global.max_z - 15, Runtime.drawn.Count(d => d.style == "podlozka_zadach_off"));
		Assert.Contains("button to_left", look);
		Assert.DoesNotContain("button to_right", look);
		play.Do("click to_left");
		// Tiles are told apart only by their number label, so the centre of that label's rect is
		// clicked. Tile 4 is locked, so no level loads.
		var locked = Runtime.drawn.First(d => d.text == "4").rect.center;
		Assert.DoesNotContain("level:", play.Do("click " + locked.x + " " + locked.y));
		var open = Runtime.drawn.First(d => d.text == "3").rect.center;
		Assert.Contains("level: preloud", play.Do("click " + open.x + " " + open.y));
		// Tile 3 selects lines_z[2], because the index is the tile number minus one, and that FEN
		// becomes the starting position.
		Assert.Equal(Global.lines_z[2], Global.lines_game);
		play.Do("wait 3.1", "click button");
		Assert.Equal(Global.lines_z[2], Play.Game.C0.c0_get_FEN());
	}

	[Fact]
	public void OptionsPanelSavesSkinsBoardsAndSoundAndConfirmsExit()
	{
		var play = new Play();
		play.NewGame("type_W");
		play.Do("click option");
		Assert.True(Global.opt_game);
		// Six clicks leave skin_figure at 1, so the skin index wraps. The seventh click stores
		// Num_skyn 2, and three background clicks store Num_bk 1.
		for (int i = 0; i < 6; i++) play.Do("click opt_skins");
		Assert.Equal(1, Global.skin_figure);
		play.Do("click opt_skins", "click opt_bkg", "click opt_bkg", "click opt_bkg", "click sound_on");
		Assert.Equal(2, PlayerPrefs.GetInt("Num_skyn"));
		Assert.Equal(1, PlayerPrefs.GetInt("Num_bk"));
		Assert.Equal(0, Global.sound);
		// After Restart the sound is still 0, so these choices persist through PlayerPrefs.
		play.Restart();
		play.NewGame("type_W");
		Assert.Equal(0, Global.sound);
		// The second option click closes the panel, which clears opt_game.
		play.Do("click option", "click sound_off", "click option");
		Assert.Equal(1, PlayerPrefs.GetInt("Num_sound"));
		Assert.False(Global.opt_game);
		// Go_back asks for confirmation: NO dismisses it without leaving, and YES returns to the
		// menu level.
		Assert.Contains("\"Leave the game?\"", play.Do("click Go_back", "look"));
		Assert.DoesNotContain("Leave", play.Do("click button_NO", "look"));
		Assert.Contains("level: FB_Start_connect", play.Do("click Go_back", "click button_YES"));
	}

	[Fact]
	public void OnlineOptionsSetTheirFlags()
	{
		var play = new Play();
		Global.hod_player_last_podsvetka = "e2e4";
		Runtime.LoadLevel("Chess_scene_ONLINE");
		// Post and delete each set their flag and leave the scene, so the scene is reloaded before
		// the next button is tried.
		Assert.Contains("level: FB_Start_connect", play.Do("wait 0.1", "click Go_back", "click button_post"));
		Assert.True(Global.post_to_friend);
		Runtime.LoadLevel("Chess_scene_ONLINE");
		play.Do("wait 0.1", "click Go_back", "click button_delete");
		Assert.True(Global.delet_gm);
		Runtime.LoadLevel("Chess_scene_ONLINE");
		// Continue closes the dialog without loading a level, so Go_back works again right away.
		Assert.DoesNotContain("level:", play.Do("wait 0.1", "click Go_back", "click button_continium"));
		Assert.Contains("level: FB_Start_connect", play.Do("click Go_back", "click button_exit"));
	}

	[Fact]
	public void PublicGlobalMirrorsGlobalInEveryScene()
	{
		var play = new Play();
		// The short wait gives PublicGlobal a frame to copy the values from Global.
		play.Do("key", "click newgame", "click type_B", "wait 0.02");
		var mirror = Play.Get<PublicGlobal>("PublicGlobal");
		Assert.Equal(-1, mirror.V_player_wite);
		Assert.Equal(2, mirror.V_menu_st);
		// The array is the same instance, so changes made through the mirror reach Global.
		Assert.Same(Global.lines_z, mirror.V_lines_z);
		Global.random_go_online = true;
		// A change to Global after the first copy shows up after another frame, so the mirror
		// keeps copying after load.
		Assert.Contains("V_random_go_online = True", play.Do("wait 0.02", "inspect PublicGlobal"));
	}

	[Fact]
	public void FacebookLoaderHandsTheIOSImplementationToTheSdk()
	{
		var play = new Play();
		// One frame lets the loader run before the plugin object is looked up.
		play.Do("wait 0.02");
		var sdk = GameObject.Find("UnityFacebookSDKPlugin");
		// The SDK holds the exact component on the plugin object.
		Assert.Same(sdk.GetComponent<Facebook.IOSFacebook>(), FB.FacebookImpl);
	}
}
