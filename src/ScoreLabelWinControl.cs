/*
 * Fills the current and best score labels from the gate once, in Start, so later score changes do
 * not show.
 */
using UnityEngine;


public class ScoreLabelWinControl : MonoBehaviour {
	public UILabel curScoreLabel;
	public UILabel bestScoreLabel;
	
	void Start () {
		SetShow ();
	}

	void Update () {
	
	}
	void SetShow(){
		GateControl gateControl = BgSmallBtnControl.GetInstance ().gateControl;

		curScoreLabel.text = gateControl.curScore.ToString ();
		bestScoreLabel.text = gateControl.bestScore.ToString ();

		
	}
}
