/// <summary>
/// 枚举类
/// </summary>
public enum JieDuan
{
    KaiShi,//开始
    YouXiZhong,//游戏中
    /// <summary>
    /// ShengLi, ShiBai and ShengLiQian are checked as end-of-round states before offering or
    /// handling ads.
    /// </summary>
    ShengLi,//胜利 
    ShiBai,//失败
    BeiZhaXingYue,//被炸
    ShengLiQian,//胜利前
    BeiZhaPaoPao,//被炸

    QiTa_3,
    QiTa_4,
    QiTa_5,
    SuoYou,
    None
}

public enum TiShiEventType
{
    ZouYiBu, //按下向上键
    ZouDuoBu, //按下向下键
    HuanTianShi,
}

public enum MoveDir
{
    UP,
    DOWN,
    LEFT,
    RIGHT,
    LEFT_UP,
    RIGHT_UP,
    LEFT_DOWN,
    RIGHT_DOWN,
    NONE
}

public enum ChooseState
{
    LEFT,
    RIGHT
}
