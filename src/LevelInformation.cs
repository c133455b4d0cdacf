/*
 * Keeps per-level progress, the bulb score thresholds, the player name and a five-place ranking
 * table for each of five levels in one object that survives scene loads, and mirrors it all into a
 * JSON file under the persistent data path. Awake keeps the first instance and publishes it
 * through control. Start loads the saved groups, gives any missing array five zero or empty
 * entries, writes fixed thresholds and saves. Setters change fields and then write the whole
 * state, while getters first reload their group from the file. Level indexes run 0 to 4.
 */
using UnityEngine;
using System.IO;

public class LevelInformation : MonoBehaviour {

	/// <summary>
	/// The single instance kept across scenes, through which other scripts read and write progress;
	/// it is set in Awake, so it is null before the first Awake has run.
	/// </summary>
	public static LevelInformation control;

	public int openedLevels;
	public int[] maxHighscore;
	public int[] maxBulbs;
	public int[] one;
	public int[] two;
	public int[] three;
	public int[] master;

	public string playerName;
	public string[] rankName0;
	public string[] rankName1;
	public string[] rankName2;
	public string[] rankName3;
	public string[] rankName4;

	public int[] rankPoints0;
	public int[] rankPoints1;
	public int[] rankPoints2;
	public int[] rankPoints3;
	public int[] rankPoints4;

	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys any later copy, for example
	/// when the scene holding it is loaded again.
	/// </summary>
	void Awake(){
		if (control == null) {
			DontDestroyOnLoad (gameObject);
			control = this;
		} else if (control != null) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Order matters: saved values are loaded first, so only groups absent from the file get
	/// defaults, and the closing Save writes the filled-in state back.
	/// </summary>
	void Start(){
		Load (1);
		Load (2);
		Load (4);
		Load (5);
		Load (6);

		// With no save file openedLevels stays 0 and is raised to 1, so the first level is open.
		if (openedLevels == 0) {
			openedLevels = 1;
		}

		if (maxHighscore == null || maxHighscore.Length == 0) {
			maxHighscore = new int[5];

			for (int i = 0; i < 5; i++) {
				maxHighscore [i] = 0;
			}
		}

		if (maxBulbs == null || maxBulbs.Length == 0) {
			maxBulbs = new int[5];

			for (int i = 0; i < 5; i++) {
				maxBulbs [i] = 0;
			}
		}

		if (playerName == string.Empty) {
			playerName = "No Name";
		}

		if (rankName0 == null || rankName0.Length == 0) {
			rankName0 = new string[5];

			for (int i = 0; i < 5; i++) {
				rankName0 [i] = string.Empty;
			}
		}

		if (rankName1 == null || rankName1.Length == 0) {
			rankName1 = new string[5];

			for (int i = 0; i < 5; i++) {
				rankName1 [i] = string.Empty;
			}
		}

		if (rankName2 == null || rankName2.Length == 0) {
			rankName2 = new string[5];

			for (int i = 0; i < 5; i++) {
				rankName2 [i] = string.Empty;
			}
		}

		if (rankName3 == null || rankName3.Length == 0) {
			rankName3 = new string[5];

			for (int i = 0; i < 5; i++) {
				rankName3 [i] = string.Empty;
			}
		}

		if (rankName4 == null || rankName4.Length == 0) {
			rankName4 = new string[5];

			for (int i = 0; i < 5; i++) {
				rankName4 [i] = string.Empty;
			}
		}

		if (rankPoints0 == null || rankPoints0.Length == 0) {
			rankPoints0 = new int[5];
			Debug.Log (rankPoints0[0]);
			for (int i = 0; i < 5; i++) {
				rankPoints0 [i] = 0;
			}
		}

		if (rankPoints1 == null || rankPoints1.Length == 0) {
			rankPoints1 = new int[5];

			for (int i = 0; i < 5; i++) {
				rankPoints1 [i] = 0;
			}
		}

		if (rankPoints2 == null || rankPoints2.Length == 0) {
			rankPoints2 = new int[5];

			for (int i = 0; i < 5; i++) {
				rankPoints2 [i] = 0;
			}
		}

		if (rankPoints3 == null || rankPoints3.Length == 0) {
			rankPoints3 = new int[5];

			for (int i = 0; i < 5; i++) {
				rankPoints3 [i] = 0;
			}
		}

		if (rankPoints4 == null || rankPoints4.Length == 0) {
			rankPoints4 = new int[5];

			for (int i = 0; i < 5; i++) {
				rankPoints4 [i] = 0;
			}
		}

		// These arrays only need allocating here, because assignBulbs below overwrites all five
		// entries on every start and Load never reads them from the file.
		if (one == null || one.Length == 0) {
			one = new int[5]; 
		}

		if (two == null || two.Length == 0) {
			two = new int[5]; 
		}

		if (three == null || three.Length == 0) {
			three = new int[5];
		}

		if (master == null || master.Length == 0) {
			master = new int[5];
		}

		// Arguments are the level index, then the scores for the first, second and third bulb and
		// the master value, all read back through getBulb.
		assignBulbs (0, 100, 150, 200, 275);
		assignBulbs (1, 200, 250, 300, 380);
		assignBulbs (2, 280, 350, 420, 475);
		assignBulbs (3, 375, 500, 600, 650);
		assignBulbs (4, 400, 550, 650, 700);

		Save ();
	}

	public void assignBulbs(int lvl, int o, int t, int th, int m){
		one [lvl] = o;
		two [lvl] = t;
		three [lvl] = th;
		master [lvl] = m;
	}

	public void setOpenedLevels(int i){
		openedLevels = i;
		Save ();
	}

	/// <summary>
	/// Only a higher score replaces the stored best and triggers a write; an equal or lower score
	/// changes nothing.
	/// </summary>
	public void setMaxHighscore(int level, int score){
		if (maxHighscore[level] < score) {
			maxHighscore [level] = score;
			Save ();
		}
	}

	/// <summary>
	/// Unlike the highscore, the bulb count is stored as given, even when it is lower than before.
	/// </summary>
	public void setMaxBulbs(int level, int bulbs){
		maxBulbs [level] = bulbs;
		Save ();
	}

	public void setPlayerName(string name){
		playerName = name;
		Save ();
	}

	/// <summary>
	/// Inserts a score into one level's five-place table, where place 0 is the best. The score
	/// takes the first place whose points are strictly lower, so a tie stays behind the earlier
	/// entry. Example: with 500,400,300,200,100 a new 350 lands at place 2; moveRank(2) shifts 300
	/// and 200 down and drops 100, giving 500,400,350,300,200. Place 4 needs no shift because its
	/// old value is simply replaced. A score that beats no entry leaves the table unchanged but
	/// still saves.
	/// </summary>
	public void setRank(int level, int points, string name){
		if(points>rankPoints0[level]){					//ergibt erster Rang
			moveRank (0, level);
			rankPoints0 [level] = points;
			rankName0 [level] = name;
		}else if(points>rankPoints1[level]){			//ergibt zweiter Rang
			moveRank (1, level);
			rankPoints1 [level] = points;
			rankName1 [level] = name;
		}else if(points>rankPoints2[level]){			//ergibt dritter Rang
			moveRank (2, level);
			rankPoints2 [level] = points;
			rankName2 [level] = name;
		}else if(points>rankPoints3[level]){			//ergibt vierter Rang
			moveRank (3, level);
			rankPoints3 [level] = points;
			rankName3 [level] = name;
		}else if(points>rankPoints4[level]){			//ergibt fünfter Rang
			rankPoints4 [level] = points;
			rankName4 [level] = name;
		}

		Save ();
	}

	/// <summary>
	/// Each getter reloads its group from the file first, so the value returned matches what was
	/// last saved.
	/// </summary>
	public int getOpenedLevels(){
		Load (1);
		return openedLevels;
	}

	public int getMaxHighscore(int level){
		Load (2);
		return maxHighscore[level];
	}

	/// <summary>
	/// Maps bulb numbers 1 to 3 and 4 to the threshold arrays, and any other number to 0. There is
	/// no reload, because the thresholds are set in code.
	/// </summary>
	public int getBulb(int level, int bulb){
		switch(bulb){
		case 1: return one[level];
		case 2: return two[level];
		case 3: return three[level];
		case 4: return master[level];
		default: return 0;
		}
	}

	public int getMaxBulbs(int level){
		Load (4);
		return maxBulbs[level];
	}

	public string getPlayerName(){
		Load (5);
		return playerName;
	}

	/// <summary>
	/// Gathers one level's column from the five rank arrays into a new array ordered best first, so
	/// changing the result leaves the stored ranks untouched.
	/// </summary>
	public int[] getRankPoints(int level){
		Load (6);
		int[] rankPoints = new int[5];
		rankPoints [0] = rankPoints0 [level];
		rankPoints [1] = rankPoints1 [level];
		rankPoints [2] = rankPoints2 [level];
		rankPoints [3] = rankPoints3 [level];
		rankPoints [4] = rankPoints4 [level];
		return rankPoints;
	}

	public string[] getRankName(int level){
		Load (6);
		string[] rankName = new string[5];
		rankName [0] = rankName0 [level];
		rankName [1] = rankName1 [level];
		rankName [2] = rankName2 [level];
		rankName [3] = rankName3 [level];
		rankName [4] = rankName4 [level];
		return rankName;
	}

	/// <summary>
	/// Shifts places stop to 3 of a level one step down and drops place 4, leaving place stop with
	/// a copy of its old entry for the caller to overwrite. The getters reload the rank tables from
	/// the file first. The loop runs from the bottom up so that each entry is copied before it is
	/// overwritten.
	/// </summary>
	public void moveRank(int stop, int level){
		int[] rankPoints = getRankPoints (level);
		string[] rankName = getRankName (level);
		for (int i = 4; i > stop; i--) {
			rankPoints [i] = rankPoints [i - 1];
			rankName [i] = rankName [i - 1];
		}

		rankName0 [level] = rankName [0];
		rankName1 [level] = rankName [1];
		rankName2 [level] = rankName [2];
		rankName3 [level] = rankName [3];
		rankName4 [level] = rankName [4];

		rankPoints0 [level] = rankPoints [0];
		rankPoints1 [level] = rankPoints [1];
		rankPoints2 [level] = rankPoints [2];
		rankPoints3 [level] = rankPoints [3];
		rankPoints4 [level] = rankPoints [4];
	}

	/// <summary>
	/// Deletes the save file, rebuilds every field with the same defaults Start uses, and writes a
	/// fresh file.
	/// </summary>
	public void Reset(){
		File.Delete (Application.persistentDataPath + "/InAlio_Data.dat");

		openedLevels = 1;
		maxHighscore = new int[5];

		for (int i = 0; i < 5; i++) {
			maxHighscore [i] = 0;
		}

		maxBulbs = new int[5];

		for (int i = 0; i < 5; i++) {
			maxBulbs [i] = 0;
		}

		one = new int[5]; 
		two = new int[5]; 
		three = new int[5];
		master = new int[5];

		assignBulbs (0, 100, 150, 200, 275);
		assignBulbs (1, 200, 250, 300, 380);
		assignBulbs (2, 280, 350, 420, 475);
		assignBulbs (3, 375, 500, 600, 650);
		assignBulbs (4, 400, 550, 650, 700);

		playerName = "No Name";

		rankName0 = new string[5];
		for (int i = 0; i < 5; i++) {
			rankName0 [i] = string.Empty;
		}

		rankName1 = new string[5];
		for (int i = 0; i < 5; i++) {
			rankName1 [i] = string.Empty;
		}

		rankName2 = new string[5];
		for (int i = 0; i < 5; i++) {
			rankName2 [i] = string.Empty;
		}

		rankName3 = new string[5];
		for (int i = 0; i < 5; i++) {
			rankName3 [i] = string.Empty;
		}

		rankName4 = new string[5];
		for (int i = 0; i < 5; i++) {
			rankName4 [i] = string.Empty;
		}

		rankPoints0 = new int[5];
		for (int i = 0; i < 5; i++) {
			rankPoints0 [i] = 0;
		}

		rankPoints1 = new int[5];
		for (int i = 0; i < 5; i++) {
			rankPoints1 [i] = 0;
		}

		rankPoints2 = new int[5];
		for (int i = 0; i < 5; i++) {
			rankPoints2 [i] = 0;
		}

		rankPoints3 = new int[5];
		for (int i = 0; i < 5; i++) {
			rankPoints3 [i] = 0;
		}

		rankPoints4 = new int[5];
		for (int i = 0; i < 5; i++) {
			rankPoints4 [i] = 0;
		}

		Save ();
	}

	/// <summary>
	/// Serializes every field to JSON and overwrites the whole file, so each setter writes the
	/// complete state.
	/// </summary>
	public void Save(){
		gameData data = new gameData ();
		data.openedLevels = openedLevels;
		data.maxHighscore = maxHighscore;
		data.one = one;
		data.two = two;
		data.three = three;
		data.master = master;
		data.maxBulbs = maxBulbs;
		data.playerName = playerName;
		data.rankName0 = rankName0;
		data.rankName1 = rankName1;
		data.rankName2 = rankName2;
		data.rankName3 = rankName3;
		data.rankName4 = rankName4;
		data.rankPoints0 = rankPoints0;
		data.rankPoints1 = rankPoints1;
		data.rankPoints2 = rankPoints2;
		data.rankPoints3 = rankPoints3;
		data.rankPoints4 = rankPoints4;
		File.WriteAllText (Application.persistentDataPath + "/InAlio_Data.dat", JsonUtility.ToJson (data));
	}

	/// <summary>
	/// Reloads one group from the file: 1 opened levels, 2 highscores, 4 bulb counts, 5 name, 6 all
	/// rank names and points. Any other number, or a missing file, leaves the fields unchanged. The
	/// file is read and parsed again on each call.
	/// </summary>
	public void Load(int num){
		if (File.Exists (Application.persistentDataPath + "/InAlio_Data.dat")) {
			gameData data = JsonUtility.FromJson<gameData> (File.ReadAllText (Application.persistentDataPath + "/InAlio_Data.dat"));

			switch(num){
			case 1: openedLevels = data.openedLevels;
				break;
			case 2: maxHighscore = data.maxHighscore;
				break;
			case 4: maxBulbs = data.maxBulbs;
				break;
			case 5: playerName = data.playerName;
				break;
			case 6: rankName0 = data.rankName0;
				rankName1 = data.rankName1;
				rankName2 = data.rankName2;
				rankName3 = data.rankName3;
				rankName4 = data.rankName4;

				rankPoints0 = data.rankPoints0;
				rankPoints1 = data.rankPoints1;
				rankPoints2 = data.rankPoints2;
				rankPoints3 = data.rankPoints3;
				rankPoints4 = data.rankPoints4;
				break;
			}
		}
	}

	/// <summary>
	/// Serializable mirror of the saved fields for JsonUtility; the JSON keys come from these field
	/// names, so renaming a field stops existing files from filling it.
	/// </summary>
	[System.Serializable]
	public class gameData{
		public int openedLevels;
		public int[] maxHighscore;
		public int[] maxBulbs;
		public int[] one;
		public int[] two;
		public int[] three;
		public int[] master;

		public string playerName;
		public string[] rankName0;
		public string[] rankName1;
		public string[] rankName2;
		public string[] rankName3;
		public string[] rankName4;

		public int[] rankPoints0;
		public int[] rankPoints1;
		public int[] rankPoints2;
		public int[] rankPoints3;
		public int[] rankPoints4;
	}
}
