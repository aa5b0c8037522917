/*
 * Wraps the game server's HTTP query API as Unity coroutines on one persistent object reached
 * through Instance. Each method sends a GET request made from Config.ServerUri, a method name and
 * its arguments, then waits for it to finish. On a transport error it logs and stops. Otherwise it
 * writes the reply into static fields on Global or Menu, or loads the online game scene. Several
 * replies are key=value pairs joined by '&' and are parsed into a dictionary. As iterators, these
 * methods do nothing until they are run with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System;

public class BD_online_game: MonoBehaviour {
	public static BD_online_game _instance;
	/// <summary>
	/// Stays null until Start has run, so a caller that reads it earlier in the first frame gets
	/// null.
	/// </summary>
	public static BD_online_game Instance
	{
		get
		{
			return _instance;
		}
	}
	public bool IsLoggedIn { get; private set; }
	void Start ()
	{
		_instance = this;
		// Keeps this object, and any coroutine running on it, alive when NewGame or GetGame load
		// another scene.
		DontDestroyOnLoad(gameObject);
	}

	void Update ()
	{

	}

	#region server
	//Аккаунт
	public IEnumerator account(string name)
	{
		WWW www = new WWW(string.Format("{0}?method=account&name={1}", Config.ServerUri, name));
		// Unity resumes the coroutine only once the request has finished; the check skips the wait
		// if it is already done.
		if (!www.isDone) {
			yield return www;
		}
		// On a transport error nothing shared is changed; every method below follows this same
		// pattern.
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Connect: " + www.text);
	}

	//Random_game_true_
	public IEnumerator random_game_true_(string name)
	{
		WWW www = new WWW(string.Format("{0}?method=random_game_true_&name={1}", Config.ServerUri, name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Connect: " + www.text);

		// Only the exact reply ok sets the flag; nothing here ever sets it back to false.
		if (www.text=="ok") {
			Global.random_game_true = true;
		}
	}

	//Random_game
	public IEnumerator random_game(string name)
	{
		WWW www = new WWW(string.Format("{0}?method=get_random_wait&name={1}", Config.ServerUri, name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Connect: " + www.text);
		// Stores the raw reply text without parsing it.
		Global.random_game = www.text;
	}

	//ozidanie_random_game
	public IEnumerator ozidanie_random_game(string name)
	{
		WWW www = new WWW(string.Format("{0}?method=ozidanie_random_game&name={1}", Config.ServerUri, name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Connect: " + www.text);
		// An empty reply leaves the previously stored opponent name in place.
		if (www.text!=String.Empty) {
			Global.random_name_opponent = www.text;
		}
	}
	
	public IEnumerator cancel_random_game(string delete_game)
	{
		WWW www = new WWW(string.Format("{0}?method=cancel_random_game&name={1}", Config.ServerUri, delete_game));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Result Delete game: " + www.text);
	}

	public IEnumerator NewGame(string name_new_game, string name_new_game2)
	{
		WWW www = new WWW(string.Format("{0}?method=new_game&name1={1}&name2={2}", Config.ServerUri, name_new_game, name_new_game2));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		// The scene loads only on the exact reply newgame; any other reply is just logged.
		if (www.text=="newgame") {
			Application.LoadLevel("load_online_game");
			}
		Debug.Log ("Result new game: " + www.text);
	}

	public IEnumerator give_time(string name)
	{
		WWW www = new WWW(string.Format("{0}?method=give_time&name={1}", Config.ServerUri, name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Connect: " + www.text);
	}

	public IEnumerator update_time(string name)
	{
		// Requests acc_online; the reply body is never read.
		WWW www = new WWW(string.Format("{0}?method=acc_online&name={1}", Config.ServerUri, name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
	}

	public IEnumerator DeleteGame(string delete_game)
	{
		WWW www = new WWW(string.Format("{0}?method=delete_game&name={1}", Config.ServerUri, delete_game));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Result Delete game: " + www.text);
	}

	//Запросить свою игру
	public IEnumerator MyGame(string My_name)
	{
		WWW www = new WWW(string.Format("{0}?method=all_games&name={1}", Config.ServerUri, My_name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}

		string otvet = www.text;
		if (otvet!=string.Empty) {
			// Drops the last character of the reply before splitting, so a=1&b=2& becomes a=1&b=2
			// and then the pairs a to 1 and b to 2.
			otvet=otvet.Substring(0,otvet.Length-1);
			Debug.Log ("Result My game: " + otvet);

			// Each pair must have a key and a non-empty value, and every key must be unique, or
			// the v[1] index or ToDictionary throws.
			string[] pars = otvet.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
			var dic2 = pars.Select(n => n.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
				.ToDictionary(k => k[0], v => v[1]);

			// Replaces the whole dictionary; an empty reply keeps the old one.
			Menu.biblioteka_my_game=dic2;
		}
	}

	//Запросить мои игры
	public IEnumerator AllMyGame(string AllMy_game, string My_name, int num_friend)
	{
		WWW www = new WWW(string.Format("{0}?method=all_my_games&name={1}&my_name={2}", Config.ServerUri, AllMy_game, My_name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}

		string otvet=www.text;
		// Keeps only the text before the first '<', so game_wait<br> gives game_wait; a reply
		// without '<' makes Remove throw, because IndexOf returns -1.
		otvet=otvet.Remove(otvet.IndexOf('<'));
		// Any reply other than no_game counts as an existing game; num_friend must be a valid
		// index into both Menu arrays.
		if (otvet!="no_game") {
			Menu.my_game_a[num_friend]=true;
			
			if(otvet=="game_wait"){
				Menu.game_wait_me[num_friend]=true;
			}
			else{
				Menu.game_wait_me[num_friend]=false;
			}
		} 
		else {
			Menu.my_game_a[num_friend]=false;
			Menu.game_wait_me[num_friend]=false;
		}
	}

	//Запросить мои игры
	public IEnumerator AllWhisMyGame(string AllMy_game, string My_name, int num_friend)
	{
		// Sends the same request as AllMyGame but records the result in wis_my_game_a, and on
		// no_game it leaves game_wait_me untouched.
		WWW www = new WWW(string.Format("{0}?method=all_my_games&name={1}&my_name={2}", Config.ServerUri, AllMy_game, My_name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		
		string otvet=www.text;
		otvet=otvet.Remove(otvet.IndexOf('<'));
		if (otvet!="no_game") {
			Menu.wis_my_game_a[num_friend]=true;
			Debug.Log("AllWhisMyGame Yes: "+otvet+" "+Menu.wis_my_game_a[num_friend]);
			if(otvet=="game_wait"){
				Menu.game_wait_me[num_friend]=true;
			}
			else{
				Menu.game_wait_me[num_friend]=false;
			}
		} 
		else {
			Menu.wis_my_game_a[num_friend]=false;
		}
	}


	public IEnumerator give_my_reiting(string my_name)
	{
		WWW www = new WWW(string.Format("{0}?method=give_reiting&name={1}", Config.ServerUri, my_name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		// Uses the same key=value parsing as MyGame but drops no trailing character; the reply
		// must hold reiting_game as an integer, or int.Parse throws.
		string[] pars = www.text.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
		Debug.Log ("Result pars: " + pars[0]);
		var dic = pars.Select(n => n.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
			.ToDictionary(k => k[0], v => v[1]);

		Global.server_rating = int.Parse (dic ["reiting_game"]);
	}

	public IEnumerator up_reiting(string my_name, int up_rate)
	{
		WWW www = new WWW(string.Format("{0}?method=give_reiting&name={1}", Config.ServerUri, my_name));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		string[] pars = www.text.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
		Debug.Log ("Result pars: " + pars[0]);
		var dic = pars.Select(n => n.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
			.ToDictionary(k => k[0], v => v[1]);

		int reiting = int.Parse (dic ["reiting_game"]);
		// Adds up_rate to the server's current rating and floors the result at zero: a rating of 5
		// with up_rate -8 gives -3, which is sent as 0.
		reiting += up_rate;

		if (reiting < 0) {
			reiting = 0;
		}
		// The second request starts only after the first reply has been parsed, so it writes back
		// a value based on what was just read.
		WWW www1 = new WWW (string.Format ("{0}?method=update_reiting&name={1}&reiting={2}", Config.ServerUri, my_name, reiting));
		if (!www1.isDone) {
			yield return www1;
		}
		if (!string.IsNullOrEmpty (www1.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www1.error));
			yield break;
		}
		Debug.Log ("Result Up rate: " + www1.text);
	}

	public IEnumerator update_my_reiting(string name, int reiting)
	{
		// Writes the given rating directly, without reading the server value first.
		WWW www = new WWW(string.Format("{0}?method=update_reiting&name={1}&reiting={2}", Config.ServerUri, name, reiting));
		
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Result Update game: " + www.text+" "+reiting);
	}

	//Запросить свою игру
	public IEnumerator GetGame(string get_game, bool LoadL)
	{
		WWW www = new WWW(string.Format("{0}?method=get_game&name={1}", Config.ServerUri, get_game));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}

		Debug.Log ("Name Get game: " + get_game);
		Debug.Log ("Result Get game: " + www.text);
		
		string[] pars = www.text.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
		Debug.Log ("Result pars: " + pars[0]);
		var dic = pars.Select(n => n.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
			.ToDictionary(k => k[0], v => v[1]);

		Debug.Log ("Result DOSKA: " + dic ["data_doska"]);
		string sv_dos=dic ["data_doska"];

		// Turns every [del] marker in the board text into a space before the text is stored.
		sv_dos=sv_dos.Replace("[del]"," ");

		Global.save_doska_=sv_dos;
		// The value of data_last_hod goes into both hod_player and hod_player_last_podsvetka.
		Global.hod_player=Global.hod_player_last_podsvetka=dic ["data_last_hod"];
		Debug.Log("Global data_last_hod : "+Global.hod_player);
		Debug.Log("Global DOSKA: "+Global.save_doska_);
		// With LoadL false, only the Global fields are refreshed; with true, the board is also
		// copied to lines_game and the scene is loaded.
		if (LoadL) {
			Global.lines_game=sv_dos;
			Application.LoadLevel("load_online_game");
		}
	}


	//Обновить свою игру
	public IEnumerator UpdateGame(string update_game, string doska, string last_hod, string who_last)
	{
		// The board and move strings are put into the query exactly as they are given.
		WWW www = new WWW(string.Format("{0}?method=update_game&name={1}&doska={2}&last_hod={3}&who_last={4}", Config.ServerUri, update_game, doska, last_hod, who_last));
		if (!www.isDone) {
			yield return www;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogException (new Exception ("NetworkApi.Login error:" + www.error));
			yield break;
		}
		Debug.Log ("Result Update game: " + www.text+" "+doska);
	}
	#endregion
}
