/*
 * Each Awake stores itself in Instance, so the last awakened manager wins.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	public int Level = 1;

	void Awake ()
	{
		Instance = this;
	}

	public int GetWhichLevel ()
	{
		return Level;
	}
}
