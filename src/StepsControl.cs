/*
 * Updates one side's step strip every fifth frame: it hides isAn objects unless their side is
 * chosen, and slides heObj and the panel's clip region according to that side's arm list count.
 */
using UnityEngine;

public class StepsControl : MonoBehaviour {
	public GateControl gateControl;

	public bool isleft;
	public GameObject heObj;
	public UIPanel stepPanel;
	public bool isAn;

	private Vector3 originalPos;
	void Start () {
		originalPos = heObj.transform.localPosition;
	}
	
	void Update () {

		if (Time.frameCount % 5 == 0) {
			SetChooseState();
			SetStepShow();

		}
	}
	void SetChooseState(){
		// Scale is reset to one each time and set to zero to hide the object; when nothing is
		// chosen, every isAn object is hidden.
		this.gameObject.transform.localScale = Vector3.one;
		if(gateControl.chooseDirValue == ChooseState.LEFT){
			if(isAn && !isleft){
				this.gameObject.transform.localScale = Vector3.zero;
			}
		}else if(gateControl.chooseDirValue == ChooseState.RIGHT){
			if(isAn && isleft){
				this.gameObject.transform.localScale = Vector3.zero;
			}
		}else{//未选择
			if(isAn){
				this.gameObject.transform.localScale = Vector3.zero;
			}
		}
	}
	void SetStepShow(){
		if (isleft) {
			int num = gateControl.leftArmList.Count-1;	
			// num is the count minus 1: heObj moves left by (12-num)*15 from its Start position
			// and the clip x is -750+15*num, so 13 steps give an offset of 0 and x -570, and 1
			// step gives 180 and -750.
			heObj.transform.localPosition = originalPos-new Vector3((12-num)*15,0,0);
			stepPanel.baseClipRegion = new Vector4(-750+15*num,0,300,100);
		} else {
			int num = gateControl.rightArmList.Count-1;
			heObj.transform.localPosition = originalPos-new Vector3((12-num)*15,0,0);
			stepPanel.baseClipRegion = new Vector4(-750+15*num,0,300,100);
		}
	}
}
