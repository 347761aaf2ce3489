/*
 * Builds eight arm copies under a parent, stacked 98 units apart. Each copy gets index i of 8, so
 * alpha rises along the stack. Every half second all arms re-roll their triangles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmCreateTest : MonoBehaviour
{

	public GameObject objParent;
	public GameObject objArmTemplate;
	
	private List<ArmControl> armList = new List<ArmControl>();
	
	void Start ()
	{
		CreateArm();
		StartCoroutine(WaitToCreate(0.5f));
		
	}
	
	private IEnumerator WaitToCreate(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		ChangeArm();
		StartCoroutine(WaitToCreate(0.5f));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private void CreateArm()
	{
		for (int i = 0;i<8;i++)
		{
			GameObject go = Instantiate(objArmTemplate);
			go.transform.parent = objParent.transform;
			go.transform.localPosition = new Vector3(0f,98*i,0f);
			go.transform.localScale = Vector3.one;
			go.SetActive(true);
			ArmControl ac = go.GetComponent<ArmControl>();

			// These set the alpha steps; SetTrangle overwrites allArmLen only when the arm has a
			// gate.
			ac.allArmLen = 8;
			ac.curArmIndex = i;
			armList.Add(ac);
		}
	}
	
	private void ChangeArm()
	{
		for (int i = 0; i < armList.Count; i++) {
			ArmControl ac = armList[i];
			ac.SetTrangle(false);
		}
	}
}
