/*
 * Fades UI objects with NGUI alpha tweens over durTime seconds: StartToHide fades the mask out,
 * StartToShow fades the mask and the normal obstacle in, and LoseShow fades the obstacle out while
 * fading the given lose object in.
 */
using UnityEngine;

public class CenterControl : MonoBehaviour {
	public GameObject objMask;
	public GameObject objObstacleNormal;
	void Start () {

	}
	
	void Update () {
	
	}

	public void StartToHide(float durTime){
		TweenAlpha tw = UITweener.Begin<TweenAlpha>(objMask, durTime);
		tw.from = 1;
		tw.to = 0;

	}

	public void StartToShow(float durTime){
		TweenAlpha tw = UITweener.Begin<TweenAlpha>(objMask, durTime);
		tw.from = 0;
		tw.to = 1;

		TweenAlpha tw1 = UITweener.Begin<TweenAlpha>(objObstacleNormal, durTime);
		tw1.from = 0;
		tw1.to = 1;
	}

	public void LoseShow(GameObject objLose,float durTime){
		TweenAlpha tw1 = UITweener.Begin<TweenAlpha>(objObstacleNormal, durTime);
		tw1.from = 1;
		tw1.to = 0;

		TweenAlpha tw2 = UITweener.Begin<TweenAlpha>(objLose, durTime);
		tw2.from = 0;
		tw2.to = 1;
	}
}
