using UnityEngine;

/// <summary>
/// 一组位置缩放旋转透明颜色变化的参数模板，PreNextBtnPsraChangeGroup 从这里复制
/// </summary>
public class PsraChangeGroup : MonoBehaviour
{
    public PsraStruct[] psraGroup;
}
