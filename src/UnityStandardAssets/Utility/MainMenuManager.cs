using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Handles vehicle choice in the garage, volume sliders and the chosen mission.
    /// </summary>
    public class MainMenuManager : MonoBehaviour
    {
        //UI For Choosing The Vehicle(menu)
        public Transform[] CarPositions;
        public GameObject[] CarImgs;

        //Camera in Garage
        public GameObject ShowCam;
        public int carnumber;

        //Sounds
        public AudioSource Sound;
        public AudioSource ButtonSound;

        public AudioClip ButtonClick;
        public Slider MusicSlider;
        public Slider SoundSlider;
        public float MusicVolumeValue;
        public float SoundVolumeValue;

        void Start()
        {

            if (!PlayerPrefs.HasKey("Defaultsetting"))
            {//set the default settings for the first time for the audio 
                PlayerPrefs.SetFloat("MusicVolume", 0.5f);
                PlayerPrefs.SetFloat("SoundVolume", .9f);
                PlayerPrefs.SetInt("Defaultsetting", 1);
                print("default setting");

            }
            //different values are stored in the prefab settings
            Sound = Sound.GetComponent<AudioSource>();
            ButtonSound = ButtonSound.GetComponent<AudioSource>();
            MusicVolumeValue = PlayerPrefs.GetFloat("MusicVolume");
            SoundVolumeValue = PlayerPrefs.GetFloat("SoundVolume");
            print("Music Volume Is" + Sound.volume);
            MusicSlider.value = MusicVolumeValue;
            SoundSlider.value = SoundVolumeValue;

            // The sound slider saves SoundVolume; the music slider saves MusicVolume.
            SoundSlider.onValueChanged.AddListener((float a) => //listners to update the volume values for the audio as soon as player change the slider values in the game
             {
                 checkSoundValue();
             });
            MusicSlider.onValueChanged.AddListener((float a) =>
            {
                checkMusicValue();
            });

                admob_mannager.Instance.Showbanner();

        }
        public void checkSoundValue()
        {
            PlayerPrefs.SetFloat("SoundVolume", SoundSlider.value);
            SoundVolumeValue = PlayerPrefs.GetFloat("SoundVolume");
        }
        public void checkMusicValue()
        {
            PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
            MusicVolumeValue = PlayerPrefs.GetFloat("MusicVolume");
        }
        void Update()
        {
            ButtonSound.volume = SoundVolumeValue;//update the volume values
            Sound.volume = MusicVolumeValue;//update the volume values
            print("sound is" + Sound.volume);
            print("button is" + ButtonSound.volume);
            // Camera follows the car whose image is active, so it uses the state activeCar set on
            // the previous frame.
            updateShow();
            activeCar();
              // Out-of-range carnumber wraps to 0 in both directions, so pressing left on the
              // first car goes to the first car again, not the last.
              if(carnumber<0 || carnumber >= CarPositions.Length)
                         {
                                    carnumber = 0;
                         }
        }

        void updateShow()
        {
            for (int i = 0; i < CarImgs.Length; i++)
            {
                if (CarImgs[i].activeInHierarchy)
                {
                    ShowCam.GetComponent<SmoothFollow>().target = CarPositions[i];
                }
            }
        }

        public void activeCar()//change the car according to the Carnumber
        {
            for (int i = 0; i < CarImgs.Length; i++)
            {
                if (carnumber == i)
                {
                    CarImgs[i].SetActive(true);
                }
                else
                {
                    CarImgs[i].SetActive(false);
                }
            }
        }

        public void increasing()
        {
            
            Sound.PlayOneShot(ButtonClick);
           
            carnumber++;
        }

        public void decreasing()
        {


            Sound.PlayOneShot(ButtonClick);
            carnumber--;
        }
        
        /// <summary>
        /// The stored index is what LevelManager1 reads to activate a mission and pick the return
        /// page.
        /// </summary>
        public void SetMission(int mission)//For this the choose mission is for the reference
        {
            PlayerPrefs.SetInt("Mission", mission);
        }



    }

}
