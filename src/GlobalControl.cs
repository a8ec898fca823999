/*
 * Exposes the most recently awakened component through a static field, counts its Update calls,
 * and holds three public bool flags.
 */
using UnityEngine;

public class GlobalControl : MonoBehaviour {

	public static GlobalControl instance;

    public int frameCount = 0;
    public bool playersCanLeanTurn = false;
    public bool playersCanHardTurn;
    public bool playersCanLook;


	void Awake () {
		// Any later instance that awakes replaces this one in the static field.
		instance = this; 
		Init();
	}

	void Init(){
    }

	// Update is called once per frame
	void Update () {

        frameCount++;

    }
}
