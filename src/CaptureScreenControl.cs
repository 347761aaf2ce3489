/*
 * Shows a captured screenshot with share buttons and saves the image when the player confirms.
 * Start may add a level label under the gate, then starts two timers: at 0.3 s CaptureScreenShot
 * renders the main camera into screenShot and sizes the preview, and at 0.5 s WaitToShow turns on
 * the preview and buttons and lays out the score labels. ClickOnOK saves the image in a way that
 * depends on the platform and then removes the view, and ClickOnCancel only removes it. The Share
 * methods write a PNG with a fixed name and leave the view open.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.IO;

public class CaptureScreenControl : MonoBehaviour {
	public GameObject objCapturePic;
	public UITexture image;
	public GameObject objBtn;
	public UILabel noInstallLabel;

	private GameObject shareLabelObj;
	private Texture2D screenShot;//当前屏幕截图
	private string shareStr=string.Empty;

	void Start () {
		// True when the gate index is 0 or the stage is not ShengLi, so only a win on a later gate
		// skips this label; it is parented to the gate before the 0.3 s capture runs.
		if((GameManager.GetInstance ().curGateIndex != 0 && GameManager.GetInstance ().jieDuanBig != JieDuan.ShengLi) || GameManager.GetInstance ().curGateIndex == 0){
			GameObject tempObjShareLabel = Resources.Load("captureScreen/ObjShareScoreLabels_StartLose") as GameObject;
			GameObject objCreatShareLabel = GameObject.Instantiate(tempObjShareLabel) as GameObject;
			objCreatShareLabel.transform.parent = BgSmallBtnControl.GetInstance ().gateControl.transform;
			objCreatShareLabel.transform.localPosition = Vector3.zero;
			objCreatShareLabel.transform.localScale = Vector3.one;
			shareLabelObj = objCreatShareLabel;
		}

		// Both timers start now, so the capture at 0.3 s always comes before the 0.5 s reveal of
		// the preview and buttons, and screenShot exists by the time a button is switched on.
		StartCoroutine(WaitToCapture(0.3f));
		StartCoroutine (WaitToShow (0.5f));

		GateControl gateControl = BgSmallBtnControl.GetInstance ().gateControl;
		shareStr = "夜阑梦清,径入"+(GameManager.GetInstance().curGateIndex+1).ToString()+"层... 你,在哪里?";
		noInstallLabel.gameObject.SetActive (false);
	}

	IEnumerator WaitToCapture(float waitTime){
		yield return new WaitForSeconds(waitTime);
		CaptureScreenShot ();
	}

	IEnumerator WaitToShow(float waitTime){
		yield return new WaitForSeconds(waitTime);

		objCapturePic.SetActive (true);
		objBtn.SetActive (true);

		// This branch uses shareLabelObj, which exists only when Start created it. A win on a gate
		// other than 0 with passResetTime 4095 has none, and gets the score labels below.
		if(shareLabelObj != null && (BgSmallBtnControl.GetInstance ().gateControl.passResetTime == 4095 || GameManager.GetInstance().curGateIndex == 0)){//第一次
			// Moves the label to y 1062, puts every child on Unity's UI layer 5 and sets its
			// panel's sorting order to 12.
			shareLabelObj.transform.localPosition = new Vector3(0,1062f,0);
			foreach(Transform tran in shareLabelObj.GetComponentsInChildren<Transform>()){
				tran.gameObject.layer = 5;
			}
			shareLabelObj.GetComponent<UIPanel>().sortingOrder = 12;
		}else{
			// This prefab is parented to this view, so it is destroyed together with it.
			GameObject tempObj = Resources.Load("captureScreen/ObjShareScoreLabels") as GameObject;
			GameObject objCapture = GameObject.Instantiate(tempObj) as GameObject;
			objCapture.transform.parent = this.transform;
			objCapture.transform.localPosition = Vector3.zero;
			objCapture.transform.localScale = Vector3.one;
		}
	}

	void Update () {
	
	}

	public void CaptureScreenShot(){//屏幕截图
		float screenShotPosX = 0;
		float screenShotPosY =  0;
		int screenShotWidth=Screen.width;
		int screenShotHeigh=Screen.height;
		Rect rect=new Rect(screenShotPosX, screenShotPosY, screenShotWidth, screenShotHeigh);
		Camera cam=Camera.main;
		// The render target is the size of the screen; the camera target and the active render
		// texture are set back to null afterwards, so later frames draw to the screen again.
		RenderTexture render = new RenderTexture((int)rect.width, (int)rect.height, 0);
		cam.targetTexture = render;
		cam.Render();
		RenderTexture.active = render;
		screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		// ReadPixels copies from RenderTexture.active, so the active texture must be set before
		// this call; Apply uploads the pixels so the UITexture can show them.
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply ();
		cam.targetTexture = null;
		RenderTexture.active = null;
		UnityEngine.Object.Destroy(render);

		image.mainTexture = screenShot;
		int screenShotWidth750;//图片宽
		int screenShotHeight1334;//图片高
		int screenShotWidthReal=0;
		int screenShotHeightReal=0;
		screenShotWidth750=750;
		screenShotHeight1334=1334;
//		图片宽高比<当前屏幕宽高比时，表示截图在垂直方向充满整个屏幕，在水平方向直接截取(图片宽高)对应的位置
		if (Convert.ToSingle(Screen.height)/Screen.width>Convert.ToSingle(screenShotHeight1334)/screenShotWidth750) {
			screenShotHeightReal = Mathf.RoundToInt(Convert.ToSingle(screenShotWidth750) / Screen.width * Screen.height);
			screenShotWidthReal=Mathf.RoundToInt(Convert.ToSingle(screenShotWidth750) / Screen.width * Screen.width);
		} else {
			screenShotHeightReal=screenShotHeight1334;
			screenShotWidthReal = Mathf.RoundToInt(Convert.ToSingle(screenShotHeight1334) / Screen.height * Screen.width);
		}

		// The preview is drawn at 90% of the fitted size, so 750x1624 becomes 675x1462.
		image.width = Mathf.RoundToInt(screenShotWidthReal*0.9f);
		image.height = Mathf.RoundToInt(screenShotHeightReal*0.9f);

		image.gameObject.SetActive (true);
	}
	//确定分享
	public void ClickOnOK(){
		string path1 = string.Empty;
		DateTime dateTime;
		dateTime = new DateTime ();
		dateTime = System.DateTime.Now;
		// The name is the full date and time to the second, so a later screenshot keeps an earlier one.
		string scShotType = String.Format ("Screenshot{0:yyyyMMddHHmmss}.png", dateTime);// 改文件名
		//安卓平台截图保存本地相册
		if (Application.platform == RuntimePlatform.Android) {
			// The folder is created if it is missing, and the timestamped PNG is written into it.
			string directPath = "/mnt/sdcard/DCIM/Screenshots";

			if (!Directory.Exists (directPath)) {
				Directory.CreateDirectory (directPath);
			}

			directPath = directPath + "/" + scShotType;
			path1 = directPath;

			// The bytes are PNG, as the file name says.
			byte[] pngData = screenShot.EncodeToPNG ();//PNG
			File.WriteAllBytes (path1, pngData);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			// On iPhone, JPG data is written to persistentDataPath under a name taken from
			// ToFileTime, and that path is handed to PluginTool.savePhoto.
			byte[] pngData = screenShot.EncodeToJPG();
			StringBuilder sb = new StringBuilder(Application.persistentDataPath+"/");
			//AddToCameraRoll覆盖的问题
			string fileName = (System.DateTime.Now.ToFileTime()+".jpg").ToString();
			sb.Append(fileName);
			File.WriteAllBytes(sb.ToString(), pngData);
			PluginTool.GetInstance().savePhoto(sb.ToString());
		}

		// The screenshot texture is freed with the view.
		Destroy (screenShot);
		screenShot = null;
		// Destroy takes effect at the end of the frame, so the lines after it still run.
		Destroy (this.gameObject);
		// shareLabelObj sits under the gate, not under this object, so it has to be destroyed
		// separately.
		if(shareLabelObj != null){
			Destroy (shareLabelObj);
		}

		GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_300);
	}

	//放弃
	public void ClickOnCancel(){
		Debug.Log ("放弃");
		// Unlike ClickOnOK, this saves nothing; it removes the texture, this view and any separate
		// label.
		Destroy (screenShot);
		Destroy (this.gameObject);
		if(shareLabelObj != null){
			Destroy (shareLabelObj);
		}
		GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_302);
	}

	//分享新浪微博
	public void ShareWeiBo(){
		// Every share method writes the same file name, so each call overwrites the previous PNG,
		// and none of them closes the view.
		string path1 = Application.persistentDataPath+"/TheDreamLandShot.png";
		byte[] pngData = screenShot.EncodeToPNG();
		File.WriteAllBytes (path1, pngData);
		GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_300);
	}

	//分享微信
	public void ShareWeChat(){
		string path1 = Application.persistentDataPath+"/TheDreamLandShot.png";
		byte[] pngData = screenShot.EncodeToPNG();
		File.WriteAllBytes (path1, pngData);
		GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_300);
	}

	//分享微信朋友圈
	public void ShareWeChatMoments(){
		string path1 = Application.persistentDataPath + "/TheDreamLandShot.png";
		byte[] pngData = screenShot.EncodeToPNG();
		File.WriteAllBytes (path1, pngData);
		GameAudioYinXiao.sharedInstance.Play (GameAudioYinXiao.sharedInstance.Music_300);
	}
		
	//分享到FaceBook
	public void ShareFaceBook(){
		string path1 = Application.persistentDataPath + "/TheDreamLandShot.png";
		byte[] pngData = screenShot.EncodeToPNG();
		File.WriteAllBytes (path1, pngData);
		GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
	}
}
