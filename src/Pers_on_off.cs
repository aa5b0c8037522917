/*
 * Picks which character model the scene shows and, in puzzle mode (Global.game_play_num 2), keeps
 * a star-and-cloud score. Awake activates one Pers transform. Update reads move results posted in
 * Global.hod_zadacha, changes the cloud budget nam_over, trades stars for budget and lights the
 * matching Star and Num objects.
 */
using UnityEngine;

public class Pers_on_off : MonoBehaviour {

	public Transform Pers_0;
	public Transform Pers_1;
	public Transform Pers_2;
	public Transform Pers_3;
	public Transform Pers_4;
	public Transform Pers_5;
	public Transform Pers_6;

	public int star_all = 3;
	public int nam_over = 2;
	
	public Transform Star_1;
	public Transform Star_2;
	public Transform Star_3;
	
	public Transform Num_1;
	public Transform Num_2;
	public Transform Num_3;
	public Transform Num_4;
	
	public int Proverka;
		
	public void Awake()
	{
		// This is cleared on load so that a loss from an earlier puzzle does not carry into this
		// scene.
		Global.lose_zadacha = false;
		if(Global.game_play_num!=2)
		{
			// Saved skill values 0 to 5 map to Pers_1 through Pers_6; any other value activates
			// none.
			if(PlayerPrefs.GetInt("Num_scill")==0) Pers_1.active = true;
			if(PlayerPrefs.GetInt("Num_scill")==1) Pers_2.active = true;
			if(PlayerPrefs.GetInt("Num_scill")==2) Pers_3.active = true;
			if(PlayerPrefs.GetInt("Num_scill")==3) Pers_4.active = true;
			if(PlayerPrefs.GetInt("Num_scill")==4) Pers_5.active = true;
			if(PlayerPrefs.GetInt("Num_scill")==5) Pers_6.active = true;
		}
		else
			Pers_0.active = true;
		}
	
	// Update is called once per frame
	void Update () {	
		
		// star_all is published before this frame's rules run, so zvezd_sum holds the count from
		// the end of the previous frame.
		if (Global.game_play_num==2) {
		
			//Передаем звёзды пегасу
			Global.zvezd_sum = star_all;						
			
			//ФИШКА ЗАДАЧИ
			if(Global.hod_zadacha == 1)
			{
				// Each posted result is reset to 0 so that it counts once: 1 spends a cloud and -1
				// gives one back.
				Proverka = Global.hod_zadacha;
				nam_over--;
				Global.hod_zadacha = 0;
				
			}
			
			if(Global.hod_zadacha == -1)
			{
				Proverka = Global.hod_zadacha;
				nam_over++;
				Global.hod_zadacha = 0;
			}
			
			//Правила Тучи и звезды
			if ( star_all == 3 && nam_over > 2 ) { nam_over = 2; star_all = 3; }
			// Giving back more than the current budget restores a star. For example, with 2 stars
			// and 3 clouds, a -1 makes 4, which becomes 3 stars and 1 cloud.
			if ( star_all == 2 && nam_over > 3 ) { nam_over = 1; star_all = 3; }
			if ( star_all == 1 && nam_over > 2 ) { nam_over = 1; star_all = 2; }
			if ( star_all == 0 && nam_over > 4 ) { nam_over = 1; star_all = 1; }
			
			// Spending the last cloud costs a star and refills the budget. For example, 3 stars
			// and 2 clouds, after two results of 1, become 2 stars and 3 clouds.
			if ( nam_over == 0 && star_all > 0 ) { star_all --; if ( star_all == 2 ) nam_over = 3; if ( star_all == 1 ) nam_over= 2; if ( star_all == 0) nam_over = 4;}
			// With no star left and that last budget spent too, the puzzle is lost; stars stop at 0.
			if ( star_all == 0 && nam_over == 0 ) Global.lose_zadacha = true;
			
			//Отоброжение туч и звёзд
			if (star_all>2) Star_1.active = true; else Star_1.active = false;
			// Stars are shown as a count. Only the Num object equal to nam_over is lit, so values
			// outside 1 to 4 light none.
			if (star_all>1) Star_2.active = true; else Star_2.active = false;
			if (star_all>0) Star_3.active = true; else Star_3.active = false;
			
			if (nam_over==1) Num_1.active = true; else Num_1.active = false;
			if (nam_over==2) Num_2.active = true; else Num_2.active = false;
			if (nam_over==3) Num_3.active = true; else Num_3.active = false;
			if (nam_over==4) Num_4.active = true; else Num_4.active = false;
		}
	}
}
