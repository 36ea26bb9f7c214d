using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// for level clearing and game over stuff
/// Also for Pausing and resuming the game
/// </summary>
public class GameManager : MonoBehaviour {
    public GameObject LevelClearPannl;//pannel of level clear
    public static bool GameOver;//for checing the game status
    public GameObject GameOverPannl;//game over pannel
    public GameObject PausePannel; // panel appear when paused
    public static GameManager ManagerScript;//for static access

    public GameObject myscore;//players score
    public GameObject gameTime;//time taken

    GameObject CurrentVehicle;//currently used vehicle

    bool onceclear;
    int normalizedReward;//added to the score if player clear the level or mission
    int MaxReward;//the reward will be deducted by time taken to finish the mission

    /// <summary>
    /// Seconds elapsed since the scene started, excluding paused spans; also shown as the
    /// deduction.
    /// </summary>
    int time;
    public GameObject TotalBonus;//display total bonus achived
    public GameObject LevelReward;//display the points that can be achieved
    public GameObject Deduction;
    public GameObject RewarAchieved;//display the actual achived score which will be added to the score of the player
    public static bool levelCleared= false;//for level cleared boolean
    //animation texts items
    public GameObject pauseleft;
    public GameObject pauseright;
    public GameObject Stamp;
    //sounds
    public AudioSource Sound;
    public AudioClip ButtenClick;
    GameObject BgMusic;//background music 
    GameObject ActiveVehicle;
    private void Start()
    {
        levelCleared = false;
        GameOver = false;
        ActiveVehicle = GameObject.FindGameObjectWithTag("vehical");
        BgMusic =GameObject.FindGameObjectWithTag("BGMUSIC");
        onceclear = false;

        time = 0;
        if (!PlayerPrefs.HasKey("Score"))//if the player doest have the score stored already than 
        {
            PlayerPrefs.SetInt("Score", 0);//initil score is set to zero
        }
        ManagerScript = this; //access to this script
        myscore.GetComponent<Text>().text = " " + PlayerPrefs.GetInt("Score");//settingup the score
        MaxReward = PlayerPrefs.GetInt("Reward");

        StartCoroutine(timestart());
    }
    public GameObject Remaining5Seconds;//5Seconds left play for fourtunewheel
    /// <summary>
    /// Each run adds one second and restarts itself, so calling it twice makes time run twice as
    /// fast.
    /// </summary>
    IEnumerator timestart()
    {
        yield return new WaitForSeconds(1);
        time++;
        StartCoroutine(timestart());
        gameTime.GetComponent<Text>().text = "" + time;
    }

    /// <summary>
    /// Resumes the timer after StopTime; must not be called while it is already running.
    /// </summary>
    public void RestartCoroutine() 
    {
        StartCoroutine(timestart());
    }
    
    // Update is called once per frame
    void Update()
    {
        TotalBonus.GetComponent<Text>().text = "" + CoinCollision.TotalBonus;
        LevelReward.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("Reward");
        Deduction.GetComponent<Text>().text = "" + time;
        RewarAchieved.GetComponent<Text>().text = "" + normalizedReward;
        // onceclear makes the score award happen only once per scene even though levelCleared
        // stays true.
        if (levelCleared && !onceclear)//Level Clear and one time clear boolean
        {
            ActiveVehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            ItweenManager.isLevelClear = true;
            StopAllCoroutines();
            // Example: reward 500, 120 seconds taken, 3 bonus pickups gives 500 - 120 + 150 = 530;
            // it can go negative and lower the saved score.
            normalizedReward = MaxReward - time + CoinCollision.bonus * 50;//calculation of score achived
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + normalizedReward);
            myscore.GetComponent<Text>().text = " " + PlayerPrefs.GetInt("Score");
            LevelClearPannl.SetActive(true);

            onceclear = true;
            PausePannel.SetActive(false);
            GameOver = false;
            admob_mannager.Instance.ShowInstantiate();

        }
        // GameOver is static and reset in Start; this block repeats every frame while true,
        // including the ad call.
        if (GameOver)//if game over boolean true
        {
            ActiveVehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StopAllCoroutines();
            GameOverPannl.SetActive(true);
            Parking.ParkingScript.parkPanel.GetComponent<Image>().fillAmount = 0;
            Parking.ParkingScript.parkbar=0;
            Time.timeScale = 1f;
            admob_mannager.Instance.ShowInstantiate();
       

        }
    }

     

    public void PauseButton()//for pause button
    {
        ActiveVehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Sound.PlayOneShot(ButtenClick);
        // Stopping coroutines pauses the level timer; ResumeButton restarts it.
        StopAllCoroutines();
        PausePannel.SetActive(true);
        Invoke("StampScale", 0.3f);
    }
    public void StampScale()//animation for Pausing the game and resuming the game with some animation attached to it
    {
        iTween.MoveTo(pauseleft, new Vector3(0, 0, 0), 1f);
        iTween.MoveTo(pauseright, new Vector3(0, 0, 0), 1f);

        // Both scale tweens target Stamp at once, so the second overrides the first.
        iTween.ScaleTo(Stamp, new Vector3(1, 0.8f, 1), 1f);
        iTween.ScaleTo(Stamp, new Vector3(1.2f, 1f, 1f), 1f);
        admob_mannager.Instance.ShowInstantiate();
    }
    public void ResumeButton()
    {
        ActiveVehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Sound.PlayOneShot(ButtenClick);
        iTween.MoveTo(pauseleft, new Vector3(-1022, 0, 0), 1f);
        iTween.MoveTo(pauseright, new Vector3(1022, 0, 0), 1f);

        iTween.ScaleTo(Stamp, new Vector3(0, 0, 0), 1f);
        // Hiding waits one second so the slide-out tweens can finish.
        Invoke("PausFalse", 1);
        StartCoroutine(timestart());
        Time.timeScale = 1f;
    }

    public void PausFalse()
    {
        PausePannel.SetActive(false);
    }
    public void RestartButton()
    {
        ActiveVehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Sound.PlayOneShot(ButtenClick);
        PausePannel.SetActive(false);
        SceneManager.LoadScene(1);//scene of mission is 1
        Time.timeScale = 1f;

        
    }
    public void HomeButton()
    {
        Sound.PlayOneShot(ButtenClick);
        PausePannel.SetActive(false);
        SceneManager.LoadScene(0);//scene of menu is 0
        Time.timeScale = 1f;
        admob_mannager.Instance.ShowInstantiate();
    }
    public void StopTime() 
    {
        StopAllCoroutines();
    }
}
