/*
 * Shows both start-button press images while pressed and hides them on release; SetShow turns both
 * on with no release to follow, as MenuControl.EnterGameScene uses before leaving the scene.
 */
using UnityEngine;

public class MenuStartPress : MonoBehaviour
{
    public GameObject obj_1;
    public GameObject obj_2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetShow()
    {
        obj_1.SetActive(true);
        obj_2.SetActive(true);
    }

    void OnPress(bool isDown)
    {

        if (isDown)
        {
            obj_1.SetActive(true);
            obj_2.SetActive(true);
        }
        else
        {
            obj_1.SetActive(false);
            obj_2.SetActive(false);
        }
    }
}
