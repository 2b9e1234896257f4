using UnityEngine;

public class GamePlayManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Resets time scale on scene start so a pause left from an earlier scene does not freeze
        // play.
        Time.timeScale = 1;	
	}

}
