using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayUI : MonoBehaviour {

	public GameObject PlayPanel;
	public GameObject LoadingPanel;
	public GameObject LevelCompletePanel;
	public GameObject GameOverPanel;
	public Text GameOverReason;
	public Text SecondsLeft;
	public GameObject Snow;
	/// <summary>
	/// The animals that ride in the truck: 1 cow, 2 goat, 3 sheep.
	/// </summary>
	public GameObject[] AnimalsOnTruck;
	/// <summary>
	/// What is left of the level's clock; a field, so that the clock goes on where it stood.
	/// </summary>
	public int Seconds = 120;

	void Start ()
	{
		StartCoroutine ("Timer");
	}

	IEnumerator Timer ()
	{
		while (Seconds > 0) {
			SecondsLeft.text = Seconds.ToString ();
			yield return new WaitForSeconds (1);
			Seconds--;
		}
		SecondsLeft.text = "0";
		GameOver ("Time Up");
	}

	/// <summary>
	/// The clock stands while the animals load.
	/// </summary>
	public void TurnOffPlayPanelAnimalsAreLoading (bool loading)
	{
		PlayPanel.SetActive (!loading);
		LoadingPanel.SetActive (loading);
		if (loading)
			StopCoroutine ("Timer");
	}

	IEnumerator ActiveAnimalsOnTruck (int animal)
	{
		AnimalsOnTruck [animal - 1].SetActive (true);
		yield break;
	}

	IEnumerator ActiveSnow (bool on)
	{
		Snow.SetActive (on);
		yield break;
	}

	public void LevelComplete ()
	{
		LevelCompletePanel.SetActive (true);
	}

	public void GameOver (string reason)
	{
		StopCoroutine ("Timer");
		GameOverPanel.SetActive (true);
		GameOverReason.text = reason;
	}
}
