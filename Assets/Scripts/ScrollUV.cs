/*
 * Scrolls this renderer's main texture offset at a steady rate.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour {

	public float scrollSpeed_X = 0.5f;
	public float scrollSpeed_Y = 0.5f;

	void Update() 
	{
		// Offset grows without wrapping: at speed 0.5, it is 2 after 4 seconds.
		float offset_X = Time.time * scrollSpeed_X;
		float offset_Y = Time.time * scrollSpeed_Y;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset_X, offset_Y);
	}
}
