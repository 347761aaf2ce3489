/*
 * Holds a BtnsControl reference and a drag flag; Start and Update are empty.
 */
using UnityEngine;

public class BgBtnDragControl : MonoBehaviour {

    public BtnsControl btnControl;
    
    //拖拽响应
    private bool isDraging = false;

	void Start () 
    {
	}

    void Update()
    {

    }
}
