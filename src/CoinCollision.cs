using UnityEngine;

/// <summary>
/// Counts the bonus pickups the vehicle drives through; GameManager shows TotalBonus and adds
/// bonus * 50 to the level reward.
/// </summary>
public class CoinCollision : MonoBehaviour {
	public static int bonus;
	public static int TotalBonus;

	void Start () 
	{
		bonus = 0;
		TotalBonus = 0;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Bonus")
		{
			bonus++;
			TotalBonus = bonus * 50;
			other.gameObject.SetActive(false);
		}
	}
}
