/*
 * Plain data record for one step: grid coordinates, side and scene object.
 */
using UnityEngine;

public class NodeStruct {
	public int x;//目前组成的阶梯，映射到图上的坐标系x轴
	public int y;//目前组成的阶梯，映射到图上的坐标系y轴
	public MoveDir dir;// 目前台阶属于左边还是右边
	public GameObject obj;
}
