using UnityEngine;
using UnityEngine.UI;

public class rankManager : MonoBehaviour {
	private Text rank;
	private int[] rankPoints;
	private string[] rankName;
	
	// Use this for initialization
	void Start () {
		rank = gameObject.GetComponent <UnityEngine.UI.Text>();
		rankPoints = new int[5];
		rankName = new string[5];
		// Build index is one ahead of the level index used by LevelInformation, so this assumes
		// the first level scene sits right after the menu scene.
		rankPoints = LevelInformation.control.getRankPoints(Application.loadedLevel-1);
		rankName = LevelInformation.control.getRankName(Application.loadedLevel-1);
		showRank();
	}

	/// <summary>
	/// Re-reads rank tables for the current level; call after LevelInformation changes them.
	/// </summary>
	public void refresh(){
		rankPoints = LevelInformation.control.getRankPoints(Application.loadedLevel-1);
		rankName = LevelInformation.control.getRankName(Application.loadedLevel-1);
		showRank();
	}

	/// <summary>
	/// Writes the five places to the Text, highest first: place number, name and points.
	/// </summary>
	private void showRank(){
		rank.text = string.Empty;
		for (int i = 0; i < 5; i++) {
			rank.text += (i + 1) + ". " + rankName[i] + " " + rankPoints[i] + "\n";
		}
	}
}
