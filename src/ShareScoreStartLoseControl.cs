/*
 * Fills the start/lose share label once: when passResetTime is 4095 or the gate is 0, it shows the
 * night number with its ordinal suffix, and otherwise only the best score. The test is the same
 * one CaptureScreenControl uses to place this label.
 */
using UnityEngine;

public class ShareScoreStartLoseControl : MonoBehaviour {
	public UILabel curLevel;
	public UILabel bestScore;
	
	void Start () {
		SetShow ();
	}
	
	void Update () {
		
	}
	void SetShow(){
		GateControl gateControl = BgSmallBtnControl.GetInstance ().gateControl;
		if (gateControl.passResetTime == 4095 || GameManager.GetInstance().curGateIndex == 0) {
			curLevel.text = (GameManager.GetInstance().curGateIndex + 1).ToString() + Util.OrdinalSuffix(GameManager.GetInstance().curGateIndex + 1) + " Night";
			bestScore.gameObject.SetActive(false);
			curLevel.gameObject.SetActive(true);
		} else {
			bestScore.text = gateControl.bestScore.ToString ();
			bestScore.gameObject.SetActive(true);
			curLevel.gameObject.SetActive(false);
		}
		
	}
}
