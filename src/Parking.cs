/*
 * Fills a bar while a downward ray from this object hits the ParkPoint, turning it green, drains
 * it on other hits, and CheckParking clears the level when the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parking : MonoBehaviour 
{
	/// <summary>
	/// Set in Start to the latest started instance, so other scripts can reach it.
	/// </summary>
	static public Parking ParkingScript = null;

	public bool RaYCasted;
	GameObject ParkPoint;
	public Material[] Green;
	public Material[] Orange;
	public float parkbar;
	public GameObject parkPanel;
	public static bool cleared;
	public GameObject parkingbar;
	// Use this for initialization
	void Start () 
	{

		ParkingScript = this;
		ParkPoint = GameObject.FindGameObjectWithTag("ParkPoint");
		ParkPoint.GetComponent<MeshRenderer> ().materials = Orange;
		parkbar = 0f;
		parkPanel.GetComponent<Image>().fillAmount = 0f;
		parkingbar.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
			Debug.DrawRay(transform.position,-transform.up*5,Color.green);
		RaycastHit hit;
			if(Physics.Raycast(transform.position,-transform.up,out hit,5))
			{
				if(hit.collider.tag == "ParkPoint")
				  {
				parkingbar.SetActive(true);
				// At .009 per frame the bar passes 1 after 112 frames, shown as full.
				if(parkbar<1f)
					parkbar+=.009f;
				parkPanel.GetComponent<Image>().fillAmount = parkbar;
						Debug.DrawRay(transform.position,-transform.up,Color.green);
						RaYCasted = true;
						ParkPoint.GetComponent<MeshRenderer> ().materials = Green;
						// Each hit frame schedules another check three seconds later.
						Invoke("CheckParking",3);
					
				 }
				else
				{
					if(parkPanel.GetComponent<Image>().fillAmount!= 0)
					{
						parkPanel.GetComponent<Image>().fillAmount = parkbar;
						parkbar -=.009f;
					}
						RaYCasted = false;
						ParkPoint.GetComponent<MeshRenderer> ().materials = Orange;
				}

			}

	
	}
	
	public void CheckParking()
	{
		// Needs the ray still on the ParkPoint and the bar full at check time.
		if(RaYCasted && parkPanel.GetComponent<Image>().fillAmount == 1)
		{
			GameManager.levelCleared = true;
		}
	}
}
