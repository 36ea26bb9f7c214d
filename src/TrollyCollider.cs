/*
 * Ends the game and freezes time when this object hits anything tagged GameOver.
 */
using UnityEngine;

public class TrollyCollider : MonoBehaviour {
	
	void Start () {

	}
	
	void Update () {
	
	}
	private void OnCollisionEnter(Collision hurdles)
	{
		if(hurdles.gameObject.tag== "GameOver")
		{
			GameManager.GameOver = true;
			Time.timeScale = 0;
		}


	}
	
}
