using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks the player's progress through an ordered list of checkpoint cubes and decides, on a
/// crash, between game over and the continue panel.
/// </summary>
public class DestroyCubePoints : MonoBehaviour {
    public GameObject[] CubePoints;
    public Material[] Green;
    public Material[] orange;
    public AudioClip CrashSound;
    public AudioClip CheckPointClearSound;
    public AudioSource Audiosource;
    int CurrentCube;
    float HalfCubeCount;
    public GameObject vehicle;

    public GameObject RewardPannel;//panel on whhich text will be shown
    public GameObject ContinueButton;//for continue button(disbaled or enabled according to cube points achieved)
    public GameObject coins100;// option to continu the game by cedicting after collecting score of 100
    public GameObject watchvideo;//continu the game by watchin video
    GameObject GameManagerObject;
    public bool IsRewardAvail;
    public static DestroyCubePoints CubePointsScript;
    public static bool IsResetTime;
    private GameObject trailerbody;
    // Use this for initialization
    void Start()
    {
        IsResetTime = false;
        vehicle = GameObject.FindGameObjectWithTag("vehical");
        trailerbody = GameObject.FindGameObjectWithTag("Trailer");
        CubePointsScript = this;
        RewardPannel = GameObject.FindGameObjectWithTag("RewardPannel");
        ContinueButton = GameObject.FindGameObjectWithTag("Continue");
        coins100 = GameObject.FindGameObjectWithTag("Coins100");

        RewardPannel.SetActive(false);
        ContinueButton.GetComponent<Button>().interactable = false;
        coins100.GetComponent<Button>().interactable = false;
        
        GameManagerObject= GameObject.FindGameObjectWithTag("Manager");
        // CurrentCube is still 0 here, so only the first cube is highlighted at start; an empty
        // CubePoints array throws here.
        CubePoints[CurrentCube].GetComponent<MeshRenderer>().materials = Green;
        // A float division, so 7 cubes give 3.5.
        HalfCubeCount = CubePoints.Length/2f;
        print("cubeslength is" + HalfCubeCount);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Cubes must be cleared in order: any CubePoint trigger hides the current cube, not
    /// necessarily the one touched.
    /// </summary>
    private void OnTriggerEnter(Collider Cpoint)
    {
        if (Cpoint.tag == "CubePoint")
        {
            Audiosource.PlayOneShot(CheckPointClearSound);
            CubePoints[CurrentCube].SetActive(false);
            CurrentCube++;
            // Guards the last cube; after it CurrentCube equals the array length and nothing is
            // highlighted.
            if (CurrentCube < CubePoints.Length)
            {
                CubePoints[CurrentCube].GetComponent<MeshRenderer>().materials = Green;
            }
        }

    }
    private void OnCollisionEnter(Collision hurdles)
    {
       
        if (hurdles.gameObject.tag == "GameOver")//collision with hurdle detection for gameOver 
        {
            // While IsResetTime is true, crashes are ignored entirely.
            if (!IsResetTime)//if fortune wheel didnt collide
            {
                // Fewer than half the cubes cleared means game over; half or more offers the
                // continue panel.
                if (CurrentCube < HalfCubeCount)
                {
                    Invoke("GameOverActive", 0f);
                }

                else
                {
                    RewardPannel.SetActive(true);
                    vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    if (trailerbody != null)
                    {
                        trailerbody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    GameManager.ManagerScript.StopTime();
                    // The coin button unlocks at a score of 100, while DeductCoins charges 300.
                    if (PlayerPrefs.GetInt("Score") >= 100)
                    {
                        coins100.GetComponent<Button>().interactable = true;
                    }
                    else
                    {
                        coins100.GetComponent<Button>().interactable = false;
                    }

                    if (IsRewardAvail)
                    {
                        watchvideo.GetComponent<Button>().interactable = true;
                    }
                }
            }
        }
    }

    public void GameOverActive()
    {
        Audiosource.PlayOneShot(CrashSound);
        vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // Disabling and re-enabling Parking in the same call leaves it enabled.
        Parking.ParkingScript.enabled = false;
        GameManager.GameOver = true;
        Parking.ParkingScript.enabled = true;
    }
    public void RwardVideo()
    {
        print("Reward Video is playing");
    }
    public void DeductCoins() 
    {
        // Below 300 coins nothing is deducted and nothing else happens here.
        if (PlayerPrefs.GetInt("Score") >= 300)
        {
            PlayerPrefs.SetInt("Score", (PlayerPrefs.GetInt("Score") - 300));
            GameManager.ManagerScript.myscore.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("Score");
        }

    }

}
