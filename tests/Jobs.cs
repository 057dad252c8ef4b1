// One short test a job of ../shared/jobs.md, played through the example's levels and commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class Jobs : Game
{
    [Fact]
    public void J1_StartLoadsTheNearestBirdOntoTheSeat()
    {
        Start();
        Do("wait 0.5");
        Assert.Contains(sounds, s => s == "鸟群叫" || s == "开局鸟叫");
        Assert.False(Center.prepare);
        Do("wait 1");
        GameObject bird = Center.弹弓.Bird;
        Assert.Equal("红鸟", bird.name);
        Assert.Equal(Find("放鸟点").transform.position, bird.transform.position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, bird.GetComponent<Rigidbody2D>().constraints);
        Assert.True(Center.prepare);
        Assert.Equal(Center.弹弓.RightPoint.GetPosition(1), Center.弹弓.LeftPoint.GetPosition(1));
    }

    [Fact]
    public void J2_APullLaunchesAndAShortOneSnapsBack()
    {
        Start();
        Do("wait 1.5", "press -6 -1.7", "move -6.2 -1.7", "wait 0.1", "release", "wait 0.4");
        GameObject red = Find("红鸟");
        Assert.Equal(Find("放鸟点").transform.position, red.transform.position);
        Assert.False(red.GetComponent<Drag>().isshoot);

        Do("press -6 -1.7", "move -9 -1.7", "wait 0.1");
        Vector2 pad = Find("垫垫").transform.position;
        Assert.Equal(-6.9f, red.transform.position.x, 3);
        Assert.Equal(-7.1f, pad.x, 3);
        Assert.Equal(Find("垫垫").transform.position, Center.弹弓.皮筋连接点);
        Do("release", "wait 0.05");
        Assert.True(red.GetComponent<Drag>().isshoot);
        Assert.Equal(1.1f * 7, red.GetComponent<Rigidbody2D>().velocity.x, 1);
        Do("wait 0.5");
        Assert.NotNull(Find("屁(Clone)"));
        Do("wait 1.2");
        Assert.Equal("蓝鸟", Center.弹弓.Bird.name);
        Assert.True(Camera.main.transform.position.x > 0);
    }

    [Fact]
    public void J3_WaitingBirdsHopAfterTheFirstTurn()
    {
        Start();
        Do("wait 1.5");
        Shoot(0.9f, 0.4f);
        Do("wait 12");
        Transform black = Find("黑鸟").transform, loaded = Center.弹弓.Bird.transform;
        float top = black.position.y;
        for (int i = 0; i < 600; i++)
        {
            Host.Frames(1);
            top = System.Math.Max(top, black.position.y);
            Assert.Equal(Find("放鸟点").transform.position, loaded.position);
        }
        Assert.True(top > -3.1f);
    }

    [Fact]
    public void J4_EachBirdsAbility()
    {
        Start();
        Do("wait 1.5");
        Shoot(0.9f, 0.4f);
        Do("wait 0.3", "click 0 0");
        Assert.NotNull(Find("大红鸟(Clone)"));
        Assert.Null(Find("红鸟"));
        Do("wait 2.1");
        Assert.Null(Find("大红鸟(Clone)"));
        Assert.NotNull(Find("羽毛(Clone)"));

        Shoot(0.9f, 0.4f);
        Do("wait 0.3", "click 0 0", "wait 1.2");
        Rigidbody2D blue = Get<Rigidbody2D>("蓝鸟");
        Assert.True(blue.velocity.magnitude < 0.05f);
        Do("wait 2.1");
        Assert.Contains("蓝鸟技能", sounds);
        Assert.NotNull(Find("蓝鸟(Clone)"));
        Object.Destroy(blue.gameObject);

        Do("wait 2");
        Shoot(0.9f, 0.4f);
        Do("wait 0.3");
        Rigidbody2D yellow = Get<Rigidbody2D>("黄鸟");
        float vx = yellow.velocity.x;
        Do("click 0 0");
        Assert.True(yellow.velocity.x > vx + 1.5f);

        Do("wait 3");
        Shoot(0.9f, 0.4f);
        Do("wait 0.3");
        Transform black = Find("黑鸟").transform;
        Transform pig = Center.全猪集[0].transform;
        pig.position = black.position + new Vector3(0, 1, 0);
        Do("click 0 0");
        Assert.NotNull(Find("爆炸(Clone)"));
        Assert.True(pig.GetComponent<Rigidbody2D>().velocity.y > 5);
    }

    [Fact]
    public void J5_HitsBreakBlocksAndKillPigs()
    {
        Start();
        Do("wait 1.5");
        Shoot(0.9f, 0.4f);
        Do("wait 2.5");
        Assert.Contains("鸟撞", sounds);
        Assert.NotNull(Find("烟雾(Clone)"));
        Assert.Contains("水果piu", sounds);
        Assert.NotNull(Find("碎片(Clone)"));
        Assert.Contains("猪死了", sounds);
        Assert.Equal(1, Center.全猪集.Count);
        Assert.True(Center.score >= 2 * 5000 + 500 + 10);
    }

    [Fact]
    public void J6_AStoppedBirdDiesAndTheNextTurnStarts()
    {
        Start();
        Do("wait 1.5");
        Shoot(0.5f, 0);
        Do("wait 3");
        GameObject red = Find("红鸟");
        Assert.Equal(Vector2.zero, red.GetComponent<Rigidbody2D>().velocity);
        Assert.DoesNotContain("鸟死了", sounds);
        Do("wait 7");
        Assert.Null(Find("红鸟"));
        Assert.Contains("鸟死了", sounds);
        Assert.True(Center.huitime > 1);
        Assert.True(Center.cancontrol);
    }

    [Fact]
    public void J7_TheLastPigGoneWins()
    {
        Start();
        Do("wait 1.5");
        Shoot(0.72f, 0.7f);
        Do("wait 14");
        Shoot(0.9f, 0.4f);
        Do("wait 14");
        Assert.Empty(Center.全猪集);
        Assert.Contains("鸟欢呼", sounds);
        Assert.Contains("胜利", sounds);
        Assert.True(Find("过关菜单").activeSelf);
        Assert.True(Find("下一关").activeSelf);
        Assert.Equal(Center.score.ToString().Length, Find("结束总分").transform.childCount);
        Assert.True(Center.score > 2 * 10000 + 3 * 5000);
    }

    [Fact]
    public void J8_BirdsRunOutBelowLevel4Loses()
    {
        Start();
        Do("wait 1.5");
        for (int i = 0; i < 4; i++)
        {
            Shoot(0.6f, 0);
            Do("wait 2.5");
        }
        Do("wait 12");
        Assert.NotEmpty(Center.全猪集);
        Assert.True(Find("过关菜单").activeSelf);
        Assert.False(Find("下一关").activeSelf);
    }
}
