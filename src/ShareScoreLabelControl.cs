/*
 * Fills the share labels once from GameManager and the gate. When the stage is not ShengLi, label
 * 1 shows the night number, curGateIndex+1 with its ordinal suffix; on a win, label 2 shows the
 * current score instead. Label 3 always shows the best score.
 */
using UnityEngine;

public class ShareScoreLabelControl : MonoBehaviour {
	public UILabel shareLabel_1;
	public UILabel shareLabel_2;
	public UILabel shareLabel_3;

	private GateControl gateControl;
	void Start () {
		gateControl = BgSmallBtnControl.GetInstance ().gateControl;
		SetShow ();
	}

	void Update () {
	
	}
	void SetShow(){
		if(GameManager.GetInstance ().jieDuanBig != JieDuan.ShengLi){
			// For curGateIndex 2 the text is 3, then the suffix for 3, then Night.
			shareLabel_1.text = (GameManager.GetInstance ().curGateIndex + 1).ToString() + Util.OrdinalSuffix(GameManager.GetInstance ().curGateIndex + 1) + " Night";
			shareLabel_1.gameObject.SetActive (true);
			shareLabel_2.gameObject.SetActive (false);
		}else{
			shareLabel_2.text = gateControl.curScore.ToString ();
			shareLabel_1.gameObject.SetActive (false);
			shareLabel_2.gameObject.SetActive (true);
		}
		shareLabel_3.text = gateControl.bestScore.ToString ();
	}
}
