using UnityEngine;

/// <summary>
/// this script called on different game object which are reponsible for explosion,coins,bonuscoins and bounsspheres
/// </summary>
public class Hideme : MonoBehaviour {
	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeInHierarchy)//if object is active than for one sec it will active in hierarchy or screen 
        {
            Invoke("inactiveIt", 1f);
        }

    }
    void inactiveIt() 
    {
        gameObject.SetActive(false);//convert to inactive
    }
}
