/*
 * Spawns one translucent cloud for each entry of cloudSprites as a child of this object, at a
 * random position in the upper part of the view.
 */
using UnityEngine;

	public class BackgroundScript : MonoBehaviour {

	public Sprite[] cloudSprites;
	public GameObject cloud;


		void Start () {

		for (int i = 0; i < cloudSprites.Length; i++) { 
			float x = Random.Range (-4f, 5f);
			// With orthographicSize 5, y falls between 3 and 10.
			float y = Random.Range (Camera.main.orthographicSize * 2 * 0.3F, Camera.main.orthographicSize * 2);
			
			Vector2 spawnPosition = new Vector2 (x, y);
			
			SpriteRenderer sr = cloud.GetComponent<SpriteRenderer> ();
			sr.sprite = cloudSprites [i];
			sr.color = new Color (1f, 1f, 1f, 0.7f); 
			// The collider is sized on the prefab before Instantiate so each copy gets the size of
			// its own sprite.
			cloud.GetComponent<BoxCollider2D>().size = sr.bounds.size;
			GameObject go = Instantiate (cloud, spawnPosition, Quaternion.identity) as GameObject;
			
			go.transform.parent = transform;
			go.name = "Cloud";
		}
	}


	void Update () {
	
	}
}
