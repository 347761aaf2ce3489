/*
 * Makes its object pulse and drift back and forth endlessly: Start adds two ping-pong tweens, one
 * scaling uniformly between minScale and maxScale and one moving along local x by maxPos, each
 * taking its speed field as duration.
 */
using UnityEngine;

public class CloudControl : MonoBehaviour 
{
	public float posSpeed;
	public float maxPos;

	public float scaleSpeed;
	public float maxScale;
	public float minScale;

	void Start () 
	{
		SetCloudChange();
		SetCloudPos();
	}
	
	void Update () 
	{
	
	}

	void SetCloudChange()
	{
		TweenScale scaleTweener = this.gameObject.AddComponent<TweenScale>();
		scaleTweener.from = new Vector3(minScale,minScale,minScale);
		scaleTweener.to = new Vector3(maxScale,maxScale,maxScale);
		scaleTweener.duration = scaleSpeed;
		scaleTweener.style = UITweener.Style.PingPong;

	}

	void SetCloudPos()
	{
		TweenPosition postionTweener = this.gameObject.AddComponent<TweenPosition>();
		// The position is read once, when Start runs, so the drift is measured from wherever the
		// object sits at that moment.
		postionTweener.from = this.gameObject.transform.localPosition;
		postionTweener.to = this.gameObject.transform.localPosition + new Vector3(maxPos,0,0);
		postionTweener.duration = posSpeed;
		postionTweener.style = UITweener.Style.PingPong;
	}
}
