/*
 * Keeps its object alive across scene loads, then destroys it once two seconds have passed.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {
    private float TimeDestroy;

    void Start() {
        DontDestroyOnLoad(gameObject);
    }
	
	void Update () {
        TimeDestroy += Time.deltaTime;
        if (TimeDestroy > 2) {
            Destroy(gameObject);
        }
    }
}
