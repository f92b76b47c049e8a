using UnityEngine;

public class Audio_control : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {

    }

    
}
