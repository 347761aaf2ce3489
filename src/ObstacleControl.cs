/*
 * Turns its sprite into a random obstacle: CreateObstacle picks the fallen-star or fallen-moon
 * sprite name with even odds, then SetRotation gives it one of three orientations.
 */
using UnityEngine;

public class ObstacleControl : MonoBehaviour 
{
    public UISprite sprite;
    public string starName;
    public string moonName;
    public string loseStarName;//陨星名字
    public string loseMoonName;//陨月名字

    public int posX;//在表格中的x坐标
    public int posY;//在表格中的y坐标

    void Awake()
    {
    }
    
    // Update is called once per frame
    void Update () {
		
	}


    public void CreateObstacle()
    {
        // With int bounds Random.Range excludes the maximum, so this yields 1 or 2.
        int randomNum = Random.Range(1, 3);
        if (randomNum == 1)
        {
            sprite.spriteName = loseStarName;
        }
        else
        {
            sprite.spriteName = loseMoonName;
        }
        SetRotation();
    }

    void SetRotation()
    {
        // Yields 1, 2 or 3; a 3 takes the final else branch.
        int randomNum = Random.Range(1, 4);
        if (randomNum == 1)
        {
            sprite.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if (randomNum == 2)
        {
            sprite.transform.localEulerAngles = new Vector3(0, 180, 90);
        }
        else
        {
            sprite.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
    }
}
