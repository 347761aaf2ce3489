/*
 * Holds an integer x, y grid position on a game object.
 */
using UnityEngine;

public class PostionStruct : MonoBehaviour
{
    public int posX;
    public int posY;
}
