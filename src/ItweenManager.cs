using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  for Level clear panel and other stuff
/// </summary>
public class ItweenManager : MonoBehaviour { 
    public GameObject levelclearmenu;//on which we want to attach animation

    public GameObject bonusScore; 
    public GameObject levelReward;
    public GameObject Deduction;
    public GameObject TotalReward;
    public static bool isLevelClear;
    public GameObject CompletedStamp;
    public AudioSource Sound;
    public AudioClip Reward;
    public AudioClip LevelComplet;
    public AudioClip Stamp;
    GameObject BgMusic;
    // Use this for initialization
    void Start()
    {
        isLevelClear = false;
        BgMusic = GameObject.FindGameObjectWithTag("BGMUSIC");

    }


    // Update is called once per frame
    void Update () {
        // The flag is cleared right after starting so the animation coroutine runs only once per
        // level clear.
        if (isLevelClear)//if level clear boolean is true than invoke the startanim to run the animation
        {
            StartCoroutine(startAnim());
            isLevelClear = false;


        }


    }
    /// <summary>
    /// Each label grows to double size, plays the reward sound and shrinks back, one after another
    /// about 0.4 seconds apart.
    /// </summary>
    IEnumerator startAnim() //animation for showing the score which player achieved
    { //itween move the object on screen and itween scaling for scaling the image
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(levelclearmenu, new Vector3(1f, 1, 1), 1f);
        Sound.PlayOneShot(LevelComplet);
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(TotalReward, new Vector3(2, 2, 2), 0.2f);
        Sound.PlayOneShot(Reward);
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(TotalReward, new Vector3(1, 1, 1), 0.2f);

        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(levelReward, new Vector3(2, 2, 2), 0.2f);
        Sound.PlayOneShot(Reward);
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(levelReward, new Vector3(1, 1, 1), 0.2f);

        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(Deduction, new Vector3(2, 2, 2), 0.2f);
        Sound.PlayOneShot(Reward);
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(Deduction, new Vector3(1, 1, 1), 0.2f);

        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(bonusScore, new Vector3(2, 2, 2), 0.2f);
        Sound.PlayOneShot(Reward);
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(bonusScore, new Vector3(1, 1, 1), 0.2f);


        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(CompletedStamp, new Vector3(2, 2, 2), 0.2f);
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(CompletedStamp, new Vector3(1, 1, 1), 0.2f);
        // The stamp sound plays as the stamp settles back to normal size, not when it grows.
        Sound.PlayOneShot(Stamp);

       
        yield return new WaitForSeconds(0.2f);
        iTween.ShakeScale(CompletedStamp, new Vector3(0.03f, 0.03f, 0.03f), 0.03f);

        print("show up the menu ");


    }

}
