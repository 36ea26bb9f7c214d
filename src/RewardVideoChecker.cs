using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardVideoChecker : MonoBehaviour {
	public GameObject ContinueButton;//continue button to reset time waste
	public bool showRewardVideo;//check to see how to continue
	GameObject Vehicle;

	public AudioClip ButtonClick;
	public AudioSource Sound;



	void Start () 
	{

		showRewardVideo = false;
		Vehicle = GameObject.FindGameObjectWithTag ("vehical");
		GameManager.ManagerScript.Remaining5Seconds.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//spends coins and enables the continue button
	public void RewardCoins()
	{
		// No balance check here; the score can go negative if the button is reachable with under
		// 100 coins.
		PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score")-100);
		GameManager.ManagerScript.myscore.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("Score");
		ContinueButton.GetComponent<Button>().interactable = true;
		
	}
	//marks the reward as watched and enables the continue button
	public void VideoWatched()
	{

		Sound.PlayOneShot (ButtonClick);

		showRewardVideo = true;

		ContinueButton.GetComponent<Button>().interactable = true;
	}
	//click this to sttart coutn down to continue
	public void ContinueButtonScript()
	{
		Sound.PlayOneShot (ButtonClick);
		GameManager.ManagerScript.Remaining5Seconds.SetActive (true);
		// Frees the vehicle so it can move again after the continue.
		Vehicle.GetComponent<Rigidbody> ().constraints =  RigidbodyConstraints.None;
		DestroyCubePoints.CubePointsScript.RewardPannel.SetActive (false);
		ContinueButton.GetComponent<Button>().interactable = false;
		// Raised for the 5-second countdown, then lowered in Retag before the game timer restarts.
		DestroyCubePoints.IsResetTime = true;
		// Delay must match the 5 seconds the Remaining5Seconds display shows.
		Invoke ("Retag", 5);

	}
	//continue game after count down
	void Retag()
	{
		DestroyCubePoints.IsResetTime = false;
		GameManager.ManagerScript.RestartCoroutine ();
		GameManager.ManagerScript.Remaining5Seconds.SetActive (false);
	}
}
