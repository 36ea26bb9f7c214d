using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Menu scene controller; all coin and ownership state lives in PlayerPrefs, so purchases survive
/// restarts and are shared with the game scene through the "Score" key.
/// </summary>
public class MissionSelection : MonoBehaviour {
	public GameObject[] CarPanels;
	public GameObject[] buy_pannls;
	/// <summary>
	/// CurrentBuyPanel is set only by BuyPannels; BuyYes and the back buttons index buy_pannls with
	/// it, so a panel must be opened before those run.
	/// </summary>
	int CarPanelNumber, CurrentBuyPanel;
	public GameObject[] buybuttons;
	public GameObject[] playbutton;
	public GameObject ActiveBuyPannel;

	public GameObject MainGaragePannel;
	public GameObject StartPannel;
	public GameObject NotEnoughCash;
	public GameObject MainGaragBackButon;

	public AudioClip Button_Click;
	public AudioSource Sound;

	public GameObject SoundPannel;
	private GameObject TotalCoinsShow;
	public GameObject BuyCoinsPannel,BuyCoinsPannel_Start;
	void Awake(){
		SoundPannel.SetActive (false);
		// Sound must be assigned in the inspector, or this line throws before carupdates runs.
		Sound = Sound.GetComponent<AudioSource> ();
		// Runs in Awake so buy/play buttons show the saved ownership before the first frame.
		carupdates ();

	}

	// Use this for initialization
	void Start () 
	{
		BuyCoinsPannel.SetActive (false);
		BuyCoinsPannel_Start.SetActive (false);
		TotalCoinsShow = GameObject.FindGameObjectWithTag ("CoinsText");
		// A missing "Score" key reads as 0, so a fresh install shows 0 coins.
		TotalCoinsShow.GetComponent<Text> ().text =string.Empty + PlayerPrefs.GetInt ("Score");
		// Only the first object tagged "BuyPannel" is found.
		ActiveBuyPannel = GameObject.FindGameObjectWithTag ("BuyPannel");

		// Set to 1 by the game scene when returning, so the player lands back on the car panel
		// they left instead of the start screen.
		if(PlayerPrefs.GetInt("FromInsideGame")==1)
		{
			int ActivePanel=PlayerPrefs.GetInt("CurrentPanel");
			// CurrentPanel must be a valid CarPanels index or this throws.
			CarPanels[ActivePanel].SetActive(true);
			StartPannel.SetActive(false);
			// Cleared at once so a later cold start opens on the start screen.
			PlayerPrefs.SetInt("FromInsideGame",0);  
			MainGaragePannel.SetActive(true);
			print ("panelCheck");
			
		}
		else{
			StartPannel.SetActive(true);
			MainGaragePannel.SetActive(false);
			
			print ("panelCheck falsed" + PlayerPrefs.GetInt("FromInsideGame"));
			
		}
			MainGaragBackButon.SetActive (true);

		admob_mannager.Instance.Showbanner ();
	}
	//updates car status as bought car or not
	void carupdates(){
		
		if(PlayerPrefs.GetInt("Nissan")==1)
		{
			buybuttons[0].SetActive(false);
			playbutton[0].SetActive(true);
			
		}
		else
		{
			print("nissan 0");
			buybuttons[0].SetActive(true);
			playbutton[0].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("JournyVan")==1)
		{
			buybuttons[1].SetActive(false);
			playbutton[1].SetActive(true);
		}
		else
		{
			buybuttons[1].SetActive(true);
			playbutton[1].SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("CheverlotTioga")==1)
		{
			buybuttons[2].SetActive(false);
			playbutton[2].SetActive(true);
		}
		else
		{
			buybuttons[2].SetActive(true);
			playbutton[2].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// Stores the chosen mission and loads the level.
	/// </summary>
	/// <param name="missionNumber">Mission number.</param>
	public void MissionSelect (int missionNumber)
	{
		Sound.PlayOneShot (Button_Click);
		// Written before the load so the game scene can read the chosen mission on start.
		PlayerPrefs.SetInt ("Mission",missionNumber);
		SceneManager.LoadScene(1);

	
		GameManager.levelCleared = false;

	
	}
	//loads the car selcted by player
	public void CarSelect(int CarNumber)
	{
		Sound.PlayOneShot (Button_Click);
				for(int i=0;i<CarPanels.Length;i++)
				{
					if(i==CarNumber)
					{
						CarPanels[i].SetActive(true);
						// Only updated when CarNumber is in range; out of range hides every panel
						// and keeps the old number.
						CarPanelNumber=CarNumber;
					}
					else
					{
						CarPanels[i].SetActive(false);
					}
				}

	}
	//Click back butto from the selected car panel
	public void CarPannelsBackButton()
	{
		admob_mannager.Instance.ShowInstantiate ();
		Sound.PlayOneShot (Button_Click);
		for(int i=0;i<CarPanels.Length;i++)
		{	if(CarPanels[i].activeInHierarchy)
			{
				CarPanels[i].SetActive(false);
			}
		

		}
	}
	//to ask player to buy the selection       next step is BuuyYes or BuyNo 
	public void BuyPannels(int BuyPannelNumber)
	{
		// Shows one buy panel and hides the rest, and hides the garage back button while it is
		// open.
		for(int i=0;i<buy_pannls.Length;i++)
		{
			if(i==BuyPannelNumber)
			{
					
				buy_pannls[i].SetActive(true);
				MainGaragBackButon.SetActive(false);
				CurrentBuyPanel=BuyPannelNumber;
			}
			else
			{
				buy_pannls[i].SetActive(false);
			}
		}
		
		
	}
	//Buy car if available coins are enough to buy
	public void BuyYes(int price)
	{
		Sound.PlayOneShot (Button_Click);
		// Equal coins are enough: 250 coins buy a 250 car and leave 0.
		if(price<=PlayerPrefs.GetInt("Score"))// check if score is ok to buy
		{
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score")-price);
			TotalCoinsShow.GetComponent<Text>().text=string.Empty + PlayerPrefs.GetInt("Score");
		
		// The case number is the panel index, which must match the slot order used in carupdates.
		switch(CurrentBuyPanel)
		{
			
		case 0:{
			PlayerPrefs.SetInt("Nissan",1);
			buy_pannls[CurrentBuyPanel].SetActive(false);
			MainGaragBackButon.SetActive(true);
			carupdates();
		}break;
			
		case 1:{
			PlayerPrefs.SetInt("JournyVan",1);
			buy_pannls[CurrentBuyPanel].SetActive(false);
			MainGaragBackButon.SetActive(true);
			carupdates();
		}
			break;
		case 2:{
			
			PlayerPrefs.SetInt("CheverlotTioga",1);
			buy_pannls[CurrentBuyPanel].SetActive(false);
			MainGaragBackButon.SetActive(true);
			carupdates();
		}
			break;
			
		}
		}

		else
		{
			NotEnoughCash.SetActive(true);
		}

	}
	//when player tries to buy the car with insufficient coins
	public void BuyCrosButton()
	{
		Sound.PlayOneShot (Button_Click);
		NotEnoughCash.SetActive(false);
	}
	/// <summary>
	/// Switches from the not-enough-cash prompt to the coin shop, closing the current buy panel.
	/// </summary>
	public void BuyBuyButton()
	{
		
		NotEnoughCash.SetActive(false);
		buy_pannls[CurrentBuyPanel].SetActive(false);
		MainGaragBackButon.SetActive(true);
		BuyCoinsPannel.SetActive(true);
	}
	//back button from the ask yes or no pannel
	public void BuyBackButton()
	{
		Sound.PlayOneShot (Button_Click);
		buy_pannls[CurrentBuyPanel].SetActive(false);
		MainGaragBackButon.SetActive(true);
	}
	// back button no (fromthe ask yes or  no pannel )
	public void BuyNoButton()
	{
				Sound.PlayOneShot (Button_Click);
				buy_pannls[CurrentBuyPanel].SetActive (false);
				MainGaragePannel.SetActive (true);
				MainGaragBackButon.SetActive (true);
	}
	public void StartPlayButton()
	{
				Sound.PlayOneShot (Button_Click);
				StartPannel.SetActive (false);
				MainGaragePannel.SetActive (true);
	}
	//Car and Missions selection back button
	public void MainGaragBackButton()
	{		admob_mannager.Instance.ShowInstantiate ();
		Sound.PlayOneShot (Button_Click);
				StartPannel.SetActive (true);
				MainGaragePannel.SetActive (false);
	}
	//gets reward as plyer selects missio frm a panel
	public void MissionReward(int reward)
	{
		// Stored for the game scene to read; the menu itself does not use it.
		PlayerPrefs.SetInt ("Reward", reward);
	}
	//chnges pannel to ssetting for on/off of sound 
	public void SettingButton()
	{
		Sound.PlayOneShot (Button_Click);
		admob_mannager.Instance.ShowInstantiate ();
		SoundPannel.SetActive (true);
		MainGaragePannel.SetActive (false);
		StartPannel.SetActive (false);
	}
	//to deavtivate setting pannel  and accses main selection pannel by OK button
	public void SettingPannelOkButon()
	{
		Sound.PlayOneShot (Button_Click);
		SoundPannel.SetActive (false);
		StartPannel.SetActive (true);
	}
	//following other fun below manage buy coins pannels on and off
	public void BuyCoinsPannelOn()
	{
		Sound.PlayOneShot (Button_Click);
		BuyCoinsPannel.SetActive (true);
	}
	
	
	public void BuyCoinsPannelOff()
	{
		Sound.PlayOneShot (Button_Click);
		BuyCoinsPannel.SetActive (false);
	}
	public void  BuyCoinsPanneStartOn()
	{
		Sound.PlayOneShot (Button_Click);
		BuyCoinsPannel_Start.SetActive (true);
	}
	public void BuyCoinsPanneStartOff()
	{
		Sound.PlayOneShot (Button_Click);
		BuyCoinsPannel_Start.SetActive (false);
	}
	public void QuitButton()
	{
		admob_mannager.Instance.ShowInstantiate ();
		Application.Quit ();
	}
	//opens the android share dialog with the store link of the game
	public void share()
	{
		Sound.PlayOneShot (Button_Click);
		string subject = "Share App";
		// Uses the app's own bundle id, so the link always points to this build's store page.
		string body = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), body);
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share Via");
		currentActivity.Call ("startActivity", chooser);
	}
	public void MoreGames()
	{
		Sound.PlayOneShot (Button_Click);
		Application.OpenURL ("market://search?q=pub:" + Application.companyName);
	}
	public void RateUs()
	{
		Sound.PlayOneShot (Button_Click);
		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
	}
}
