/*
 * Turns the clock hands for one side to match the number of entries in that side's arm list,
 * checked again every fifth frame.
 */
using UnityEngine;

public class ClockControl : MonoBehaviour {
	public GameObject objMinute;
	public GameObject objHour;

	public bool isLeft;
	void Start () {
	
	}
	
	void Update () {

		if (Time.frameCount % 5 == 0) {
			SetShow(BgSmallBtnControl.GetInstance ().gateControl.leftArmList.Count,BgSmallBtnControl.GetInstance ().gateControl.rightArmList.Count);
		}
	}
	void SetShow(int leftNum,int rightNum){
		int num = 0;
		if (isLeft) {
			num = leftNum-1;
		} else {
			num = rightNum-1;
		}

		// With num as the count minus 1, the minute hand's z angle is 90-30*num and the hour
		// hand's is -2.5*num: a count of 4 gives 0 and -7.5, and an empty list gives 120 and 2.5.
		objMinute.transform.localEulerAngles = new Vector3 (objMinute.transform.localEulerAngles.x, objMinute.transform.localEulerAngles.y, 90-30*num);
		objHour.transform.localEulerAngles = new Vector3 (objHour.transform.localEulerAngles.x, objHour.transform.localEulerAngles.y, -2.5f*num);
	}
}
