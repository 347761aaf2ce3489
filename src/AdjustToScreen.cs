/*
 * Calls Util.AdaptiveUI once at Awake and again on every even-numbered frame after that.
 */
using UnityEngine;

public class AdjustToScreen : MonoBehaviour {

	void Awake () {
	    Util.AdaptiveUI();
	}
	
	void Update () {
	    if(Time.frameCount % 2 == 0) { 
            Util.AdaptiveUI();
        }
	}
}
