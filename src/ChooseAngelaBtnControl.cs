/*
 * Drives the left/right choice button. Init leaves only the left background and shine on and fades
 * the button in over 2 s. Each accepted click flips the gate to the other side, swaps the
 * highlight, and spawns one effect on the button and one on the chosen hand; 1.2 s later both
 * effects are destroyed and the next click is allowed. ChangeToDisapear fades the button away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChooseAngelaBtnControl : MonoBehaviour {
	public GateControl gateControl;
	public GameObject leftBg;
	public GameObject righBg;
	public GameObject winBg;
	public GameObject loseBg;

	public GameObject leftShine;
	public GameObject rightShine;

	public GameObject objParent;

	private GameObject objYunBtn;
	private GameObject objYunAngela;
	private bool isChanging;
	void Start () {
		Init ();
	}
	
	void Update () {

	}
	/// <summary>
	/// Everything is switched off first, so only the left pair stays on whatever state the prefab
	/// was saved in.
	/// </summary>
	void Init(){
		leftBg.SetActive (false);
		righBg.SetActive (false);
		winBg.SetActive (false);
		loseBg.SetActive (false);
		leftShine.SetActive (false);
		rightShine.SetActive (false);

		leftBg.SetActive (true);
		leftShine.SetActive (true);
		TweenAlpha tw = UITweener.Begin<TweenAlpha>(this.gameObject, 2f);
		tw.from = 0;
		tw.to = 1;
	}

	public void ClickChooseBtn(bool isGuideClick){
		// A click is refused, with sound 301, while a change is running or while the gate does not
		// accept clicks.
		if ((isChanging == true) || !BgSmallBtnControl.GetInstance ().gateControl.isCanClick) {
			GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_301);
			return;
		}

		// Until the first guide is finished (flag 0), only clicks made by the guide are accepted.
		if (!isGuideClick && GameManager.GetInstance ().isGuideFirstFinish == 0) {
			GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_301);
			return;
		}

		GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_300);

		// Only LEFT switches to the right side; RIGHT or any other state switches to the left.
		if (gateControl.chooseDirValue == ChooseState.LEFT) {//当前是左
			// isChanging blocks further clicks until WaitToDestoryYun runs, so objYunBtn and
			// objYunAngela are not replaced before they are destroyed.
			isChanging = true;
			leftBg.SetActive(false);
			righBg.SetActive(true);

			leftShine.SetActive(false);
			rightShine.SetActive(true);

						
			GameObject tempYun = Resources.Load("chooseBtn/ObjChooseBtnEffect") as GameObject;
			objYunBtn = GameObject.Instantiate(tempYun) as GameObject;
			objYunBtn.transform.parent = objParent.transform;
			objYunBtn.transform.localPosition = new Vector3(0,0,0);
			objYunBtn.transform.localScale = Vector3.one;


			GameObject tempYunAngle = Resources.Load("chooseBtn/ObjChooseAngelaEffect") as GameObject;
			objYunAngela = GameObject.Instantiate(tempYunAngle) as GameObject;
			objYunAngela.transform.parent = gateControl.handControlRight.transform;
			objYunAngela.transform.localPosition = new Vector3(0,0,0);
			objYunAngela.transform.localScale = Vector3.one;

			gateControl.ChooseRight();

			StartCoroutine(WaitToDestoryYun(1.2f));
		} else {
			isChanging = true;
			leftBg.SetActive(true);
			righBg.SetActive(false);

			leftShine.SetActive(true);
			rightShine.SetActive(false);

			GameObject tempYun = Resources.Load("chooseBtn/ObjChooseBtnEffect") as GameObject;
			objYunBtn = GameObject.Instantiate(tempYun) as GameObject;
			objYunBtn.transform.parent = objParent.transform;
			objYunBtn.transform.localPosition = new Vector3(0,0,0);
			objYunBtn.transform.localScale = Vector3.one;

			GameObject tempYunAngle = Resources.Load("chooseBtn/ObjChooseAngelaEffect") as GameObject;
			objYunAngela = GameObject.Instantiate(tempYunAngle) as GameObject;
			objYunAngela.transform.parent = gateControl.handControlLeft.transform;
			objYunAngela.transform.localPosition = new Vector3(0,0,0);
			objYunAngela.transform.localScale = Vector3.one;

			gateControl.ChooseLeft();

			StartCoroutine(WaitToDestoryYun(1.2f));
		}
	}
	IEnumerator WaitToDestoryYun(float waitTime){
		yield return new WaitForSeconds (waitTime);
		GameObject.Destroy (objYunBtn);
		GameObject.Destroy (objYunAngela);
		// Clearing the flag here is what allows clicking again, 1.2 s after the change.
		isChanging = false;
	}
	public void ChangeToDisapear(){
		// Fades from 0.5 to 0 over 0.3 s, starting after a 2 s delay.
		TweenAlpha tw = UITweener.Begin<TweenAlpha>(this.gameObject, 0.3f);
		tw.from = 0.5f;
		tw.to = 0;
		tw.delay=2f;
	}

}
