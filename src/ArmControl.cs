/*
 * Randomizes the look of the triangle sprites that make up one arm segment. Start picks which
 * triangles stay visible, then a coroutine re-rolls their scale, tilt and alpha every half second
 * without changing that set. Alpha depends on the segment's place in its arm, curArmIndex out of
 * allArmLen. allArmLen is read from the gate's left or right list when a gate is set. ClickArm
 * passes a click to the button control's left or right choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmControl : MonoBehaviour
{
	
	public GateControl gateControl;
	public BtnsControl btnControl;

	public bool isLeft = false;		// 是否左手
	public bool isBent = false;      // 是否弯曲

	public GameObject[] trangles;    // 制造腿的元素

	/// <summary>
	/// Filled only by a create pass; later passes reuse it, so the visible set stays fixed after
	/// Start.
	/// </summary>
	private List<GameObject> tempList = new List<GameObject>();
	
	public int allArmLen;
	public int curArmIndex = 0;
	
	
	// Use this for initialization
	void Start ()
	{
		SetTrangle(true);
		StartCoroutine(WaitToCreate(0.5f));
	}

    /// <summary>
    /// Each run starts the next one after its wait, so one chain keeps going for the object's
    /// lifetime.
    /// </summary>
    private IEnumerator WaitToCreate(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetTrangle(false);
        StartCoroutine(WaitToCreate(0.5f));
    }

	
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetTrangle (bool isCreate)
	{
	

		if (isLeft) {
			if (gateControl != null) {
				allArmLen = gateControl.leftArmList.Count;
			}
		} else {
			if (gateControl != null) {
				allArmLen = gateControl.rightArmList.Count;
			}
		}


		if (isCreate) {
			for (int i = 0; i < trangles.Length; i++) {
				trangles [i].SetActive (false);
				tempList.Add(trangles[i]);

			}

			// Integer Random.Range excludes its upper bound, so 0 to 4 triangles are dropped from
			// the pool.
			int createCount = Random.Range (0, 5);
			for (int i = 0; i < createCount; i++) {
				int removeIndex = Random.Range(0,tempList.Count);
				tempList.RemoveAt(removeIndex);
			}
		}

		for (int i = 0; i < tempList.Count; i++) {
			GameObject go = tempList [i];
			go.SetActive (true);
			int createOutDir = Random.Range (0, 2);
			int xScale = Random.Range (50, 100);
			// For example, 73 gives a scale of 0.73; it is applied only on one side of the coin
			// flip, otherwise the scale is left as it was.
			float fScale = xScale * 1.0f / 100;
			if (createOutDir == 0) {
			} else {
				go.transform.localScale = new Vector3 (fScale, fScale, fScale);
			}
			if (!isBent) {
				createOutDir = Random.Range (0, 2);
				int addA = Random.Range (0, 35);
				if (createOutDir == 0) {
					go.transform.localEulerAngles = new Vector3 (0f, 0f, addA);
				} else {
					go.transform.localEulerAngles = new Vector3 (0f, 0f, -addA);
				}
				createOutDir = Random.Range (0, 2);
				if (createOutDir == 0) {
					// This replaces the z tilt set just above, giving a y flip with no tilt.
					go.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
				} else {
				}
			}

			// For example, allArmLen 8 and curArmIndex 3 give 0.125 × 4 = 0.5, so segments grow
			// more opaque with their index.
			float alphaPercent = 1.0f / allArmLen;
			float finalAlpha = alphaPercent * (curArmIndex + 1);
			go.GetComponent<UISprite>().alpha = finalAlpha;
			createOutDir = Random.Range(0,2);
			if( createOutDir==0 )
			{
				float percent = Random.Range(80,100)/100.0f;
				// For example, finalAlpha 0.5 and percent 0.9 give -0.4, which is clamped to 0.1;
				// the tween then pings between 0.5 and 0.1 every 0.25 s.
				float newAlpha = Mathf.Max(0.1f, finalAlpha - percent); 
				TweenAlpha tw = TweenAlpha.Begin(go,0.25f,newAlpha);
				tw.from = finalAlpha;
				tw.to = newAlpha;
				tw.style = UITweener.Style.PingPong;
			}
				
		}
	}

	public void ClickArm()
	{
	

		if( isLeft )
		{
			btnControl.ClickChooseLeft();
		}
		else
		{
			btnControl.ClickChooseRight();
		}
	}
}
