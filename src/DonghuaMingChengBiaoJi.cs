using UnityEngine;

public class DonghuaMingChengBiaoJi : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void bz9zhongjian()
    { 
        
    }
    private void BiaoJi_2()
    { 
    }

    private void BiaoJi_3()
    { 
    }
    private void BiaoJi_4() { 
    }
    private void BiaoJi_5() { 
    }
    private void BiaoJi_6() { 
    }
    private void BiaoJi_7() { 
    }
}
