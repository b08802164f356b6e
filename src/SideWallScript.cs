/*
 * Swaps the wall's SpriteRenderer sprite for the entry at index i of sprites.
 */
using UnityEngine;

public class SideWallScript : MonoBehaviour {

	public Sprite[] sprites;

	public void setSprite (int i) {
		GetComponent<SpriteRenderer> ().sprite = sprites [i];
	}
}
