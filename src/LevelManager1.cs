/*
 * Sets up a mission scene from saved settings. Awake reads the saved mission index and shows only
 * the matching mission object. Start reads the saved music and sound volumes, and Update applies
 * them to the two audio sources. MissionButton plays a click, shows an ad, stores which menu panel
 * the current mission belongs to, and returns to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager1 : MonoBehaviour
{
    int Carset;
    int MissionSet;
    public GameObject[] AllMission;

    public AudioClip ButtonClick;
    public AudioSource Sound;
    public AudioSource ButtonSound;
    public float MusicVolumeValue;
    public float SoundVolumeValue;
    void Awake()
    {
        Sound = Sound.GetComponent<AudioSource>();
        // This is the index stored by MainMenuManager.SetMission. If the key is missing, GetInt
        // returns 0, so the first mission is shown.
        MissionSet = PlayerPrefs.GetInt("Mission");
        ChoseMission();
    }

    // Use this for initialization
    void Start()
    {
        //variables for remeber the settings for audio and music
        Sound = Sound.GetComponent<AudioSource>();
        ButtonSound = ButtonSound.GetComponent<AudioSource>();
        // These values come from MainMenuManager's sliders. They are read only once here, so
        // changes saved later in this scene are not picked up.
        MusicVolumeValue = PlayerPrefs.GetFloat("MusicVolume");
        SoundVolumeValue = PlayerPrefs.GetFloat("SoundVolume");
        print("Music Volume Is" + Sound.volume);
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so any other change to these two volumes is overwritten on the
        // next frame.
        ButtonSound.volume = SoundVolumeValue;
        Sound.volume = MusicVolumeValue;
    }

    /// <summary>
    /// Turns on only the entry whose index equals MissionSet and turns every other entry off. An
    /// index outside the array leaves every mission off.
    /// </summary>
    void ChoseMission()
    {

        for (int i = 0; i < AllMission.Length; i++)
        {
            if (i == MissionSet)
            {
                AllMission[i].SetActive(true);
            }
            else
            {
                AllMission[i].SetActive(false);
            }
        }
    }
    public void MissionButton()//Back to menu button
    {
        Sound.PlayOneShot(ButtonClick);
        admob_mannager.Instance.ShowInstantiate();

        int Mission = PlayerPrefs.GetInt("Mission");
        print("Curren mission is " + PlayerPrefs.GetInt("Mission"));
        

        // Each block of five missions maps to one panel, so the panel is the mission divided by
        // five: mission 12 gives panel 2. A mission outside 0–49 matches no case and leaves both
        // keys unchanged, but the scene below still loads.
        switch (Mission)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                print("LEVEL TO MENU");
                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 0);
                break;

            case 5:
            case 6:
            case 7:
            case 8:
            case 9:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 1);

                break;

            case 10:
            case 11:
            case 12:
            case 13:
            case 14:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 2);

                break;

            case 15:
            case 16:
            case 17:
            case 18:
            case 19:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 3);

                break;

            case 20:
            case 21:
            case 22:
            case 23:
            case 24:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 4);

                break;

            case 25:
            case 26:
            case 27:
            case 28:
            case 29:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 5);

                break;

            case 30:
            case 31:
            case 32:
            case 33:
            case 34:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 6);

                break;

            case 35:
            case 36:
            case 37:
            case 38:
            case 39:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 7);

                break;

            case 40:
            case 41:
            case 42:
            case 43:
            case 44:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 8);

                break;

            case 45:
            case 46:
            case 47:
            case 48:
            case 49:

                PlayerPrefs.SetInt("FromInsideGame", 1);
                PlayerPrefs.SetInt("CurrentPanel", 9);

                break;

        }
        // Loads the same scene 0 that GameManager.HomeButton treats as the menu.
        SceneManager.LoadScene(0);

    }



}
