/*
 * Backs a tap prompt: every waitTimeAll seconds it re-spawns a fresh active copy of the objQuan_s
 * and objQuan_x templates, and it forwards a click to whatever clickHandle the owner assigned.
 * Each template is optional; a null one starts no loop.
 */
using UnityEngine;
using System.Collections;

public class GuideStepControl : MonoBehaviour
{
    public delegate void ClickEventHandler();
    public ClickEventHandler clickHandle;
    
    public GameObject objQuan_s;
    public GameObject objQuan_x;

    GameObject copyObj_s;
    GameObject copyObj_x;

    /// <summary>
    /// Period in seconds between copies, shared by both loops.
    /// </summary>
    public float waitTimeAll;
    // Use this for initialization
    void Start()
    {
        if (objQuan_s != null)
        {
            // A tiny first delay makes the first copy appear almost at once, after which the loop
            // repeats at waitTimeAll.
            StartCoroutine(WaitToCopyObj_s(0.001f));
        }

        if (objQuan_x != null)
        {
            StartCoroutine(WaitToCopyObj_x(0.001f));
        }
    }

    IEnumerator WaitToCopyObj_s(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        CopyObj_s();

        StartCoroutine(WaitToCopyObj_s(waitTimeAll));
    }

    private void CopyObj_s()
    {
        if (copyObj_s != null)
        {
            // Only one copy per template exists at a time; the previous copy is destroyed before
            // the next is made.
            Destroy(copyObj_s);
        }
        copyObj_s = Instantiate(objQuan_s) as GameObject;

        // The copy takes the template's parent, local position and scale, and is then set active
        // whatever the template's own active state.
        copyObj_s.transform.parent = objQuan_s.transform.parent.transform;
        copyObj_s.transform.localPosition = objQuan_s.transform.localPosition;
        copyObj_s.transform.localScale = objQuan_s.transform.localScale;

        copyObj_s.SetActive(true);
    }

    IEnumerator WaitToCopyObj_x(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        CopyObj_x();

        StartCoroutine(WaitToCopyObj_x(waitTimeAll));
    }

    private void CopyObj_x()
    {
        if (copyObj_x != null)
        {
            Destroy(copyObj_x);
        }

        copyObj_x = Instantiate(objQuan_x) as GameObject;

        copyObj_x.transform.parent = objQuan_x.transform.parent.transform;
        copyObj_x.transform.localPosition = objQuan_x.transform.localPosition;
        copyObj_x.transform.localScale = objQuan_x.transform.localScale;

        copyObj_x.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ClickEvent()
    {
        // clickHandle must be assigned before the first click; GuideControl and TiShiData set it
        // right after instantiating the prompt.
        clickHandle();
    }
}
