/*
 * Fills this object's Text with ScoreManagement's score when it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupManagement : MonoBehaviour {

	
	
	[HideInInspector]
	public
	Text score;
	
	
	void Start () {
		score=GetComponent<Text>();
		score.text = "Your score: "+ ScoreManagement.score;
		
		
	}
}
