using UnityEngine;

// 角色人物相关
// 英雄的相关属性
public class HeroBean
{
    public int lv;
    public int yongyou;
}

// 角色人物相关
// 关卡数据信息
public class LevelBean
{
    /// <summary>
    /// Read by the map screen: 0 shows the first marker, 1 the second, 2 or more the third; values
    /// above 4 are clamped to 4 there.
    /// </summary>
    public int star;
    public int starYX;
}

// 游戏相关
// 章节成就
public class ChengjiuBean
{
    public int jindu;
    public int lingqu;
}

// 游戏相关
// 每日任务
public class RenwuBean
{
    public int jindu;
    public int lingqu;
    public int xianshi;
}

// 游戏相关
// 在线奖励数据保存
public class ZaixianjiangliData
{
    public string name;
    public int type;
    public int jilv;
    public int num;
}
