// The rules, branches and error paths the jobs rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks game rules scene by scene: each test loads a level with Start, drives time and pointer
/// input through Do scripts or by moving rigidbodies directly, then asserts on Center's shared
/// state, on found objects, and on the recorded sounds and printed lines. Related cases share one
/// test, so later asserts depend on state left by earlier steps. Birds hit targets by being placed
/// just beside them with a set velocity, so the next physics steps produce the collision.
/// </summary>
public class Rules : Game
{
    [Fact]
    public void ThePullIsCappedAtOneAndHarderStraightDown()
    {
        Start();
        // Dragging to (-10,-5.7) is about 5.66 units from the anchor (-6,-1.7), yet the bird stays
        // 0.9 away: the pull is clamped.
        Do("wait 1.5", "press -6 -1.7", "move -10 -5.7", "wait 0.1");
        Transform red = Find("红鸟").transform;
        Assert.Equal(0.9f, Vector2.Distance(red.position, new Vector2(-6, -1.7f)), 3);
        Do("move -6 -5", "wait 0.1");
        // Pulling straight down to y=-5 leaves the bird at y=-2, only 0.3 below the anchor, so the
        // downward limit is tighter than 0.9.
        Assert.Equal(new Vector2(-6, -2f), (Vector2)red.position);
        Do("move -6.35 -3.7", "wait 0.1");
        // An offset of (-0.35,-2) gives about 0.6, which lies between the straight-down and free
        // limits.
        Assert.Equal(0.6f, Vector2.Distance(red.position, new Vector2(-6, -1.7f)), 2);
        // A 0.4 pull is released here, and the bird goes back to the anchor without being marked
        // shot.
        Do("move -6.4 -1.7", "wait 0.1", "release", "wait 0.4");
        Assert.False(red.GetComponent<Drag>().isshoot);
        Assert.Equal(new Vector3(-6, -1.7f, 0), red.position);
    }

    [Fact]
    public void SpendingNeverGoesBelowZero()
    {
        Start();
        Do("wait 0.5");
        Center.score = 100;
        // A cost of 101 against a score of 100 is refused and leaves the score untouched; exactly
        // 100 succeeds and leaves 0.
        Assert.False(Center.花钱(Vector3.zero, 101, 1, 1));
        Assert.Equal(100, Center.score);
        Assert.True(Center.花钱(Vector3.zero, 100, 1, 1));
        Assert.Equal(0, Center.score);
        Do("wait 0.1");
        Assert.Contains("消费", sounds);
    }

    [Fact]
    public void FromLevel3AllEggsGoneLoses()
    {
        Start("Level-3");
        Do("wait 0.5");
        foreach (var egg in Center.张全蛋) Object.Destroy(egg);
        // The wait of 3.1 seconds covers the loss check, which shows the menu with the next-level
        // button hidden.
        Do("wait 3.1");
        Assert.True(Find("过关菜单").activeSelf);
        Assert.False(Find("下一关").activeSelf);
    }

    [Fact]
    public void AtLevel4BirdsRunningOutLosesOnlyWithoutPoints()
    {
        Start("Level-4");
        Do("wait 0.5");
        foreach (var bird in Center.飞鸟集.ToList())
        {
            bird.GetComponent<Drag>().Remove();
            Object.Destroy(bird);
        }
        // With the birds gone for 6 seconds but points remaining, no menu appears and control
        // stays on.
        Do("wait 6");
        Assert.False(Find("过关菜单").activeSelf);
        Assert.True(Center.cancontrol);
        Center.score = 0;
        // StartCoroutine runs the coroutine up to its first yield at once, so with the score at 0
        // the loss menu is already visible on the next line.
        Center.StartCoroutine(Center.回来(1));
        Assert.True(Find("过关菜单").activeSelf);
        Assert.False(Find("下一关").activeSelf);
    }

    [Fact]
    public void LoadingGivesUpAfterFiveSecondsWithoutBirds()
    {
        Start();
        Host.Frames(1);
        foreach (var bird in Center.飞鸟集.ToList()) Object.Destroy(bird);
        // Destroy takes effect only at the end of the frame, so the list is emptied by hand to
        // make the loader see no birds now.
        Center.飞鸟集.Clear();
        Do("wait 4.8");
        // The give-up line is still absent after 4.8 seconds and present by 5.3, which brackets
        // the limit.
        Assert.DoesNotContain("运行结束画面", printed);
        Do("wait 0.5");
        Assert.Contains("运行结束画面", printed);
    }

    [Fact]
    public void TheNearestUnshotBirdIsLoaded()
    {
        Start();
        Find("黑鸟").transform.position = new Vector3(-6.5f, -3.25f, 0);
        Find("黄鸟").transform.position = new Vector3(-6.3f, -3.25f, 0);
        // 黄鸟 sits nearer the sling than 黑鸟, but being marked shot excludes it.
        Get<Drag>("黄鸟").isshoot = true;
        Do("wait 1.5");
        Assert.Equal("黑鸟", Center.弹弓.Bird.name);
    }

    [Fact]
    public void APigTakesTheLastFaceItsHealthReachesAndDiesAtZero()
    {
        Start();
        Do("wait 0.5");
        var pig = Get<猪的基础>("王猪");
        // Damage accumulates: 1 keeps the first face, 2.5 total switches to 猪伤, and 4.5 kills for
        // 3000 points.
        pig.gethurt(1);
        Assert.Equal("猪", pig.nowstate.普通状态.name);
        pig.gethurt(1.5f);
        Assert.Equal("猪伤", pig.nowstate.普通状态.name);
        int score = Center.score;
        pig.gethurt(2);
        Assert.DoesNotContain(pig.gameObject, Center.全猪集);
        Assert.Equal(score + 3000, Center.score);
        Assert.NotNull(Find("死特效(Clone)"));
        Do("wait 0.1");
        Gone(pig);
    }

    [Fact]
    public void ABlockTakesOneTwoOrThreeStatesByImpactSpeed()
    {
        Start();
        Do("wait 1");
        // The blocks are indexed in 建筑集 order; speeds 3, 5 and 9 leave them in state 1, state 2
        // and destroyed.
        var blocks = Center.建筑集.Select(b => b.GetComponent<block>()).ToList();
        Rigidbody2D bird = Get<Rigidbody2D>("黄鸟");
        bird.transform.position = new Vector3(5.75f, -3, 0);
        bird.velocity = new Vector2(3, 0);
        Do("wait 0.05");
        Assert.Equal(1, blocks[0].nowstate);
        bird = Get<Rigidbody2D>("黑鸟");
        bird.transform.position = new Vector3(8.15f, -3, 0);
        bird.velocity = new Vector2(5, 0);
        Do("wait 0.05");
        Assert.Equal(2, blocks[1].nowstate);
        bird = Get<Rigidbody2D>("蓝鸟");
        bird.transform.position = new Vector3(7.5f, -1.8f, 0);
        bird.velocity = new Vector2(0, -9);
        Do("wait 0.05");
        Gone(blocks[2]);
        Assert.Contains("水果piu", sounds);
    }

    [Fact]
    public void ACommonPigDiesOnlyFromANonPigHit()
    {
        Start();
        Do("wait 1");
        var pig = Get<普通猪>("普通猪");
        Rigidbody2D other = Get<Rigidbody2D>("猪");
        other.transform.position = pig.transform.position + new Vector3(-0.65f, 0, 0);
        other.velocity = new Vector2(3, 0);
        Do("wait 0.05");
        // A pig striking at speed 3 only damages it, while a bird at that same speed kills it.
        Assert.True(pig.nowstate >= 1);
        Assert.Contains(pig.gameObject, Center.全猪集);
        Rigidbody2D bird = Get<Rigidbody2D>("黄鸟");
        bird.transform.position = pig.transform.position + new Vector3(0, 0.65f, 0);
        bird.velocity = new Vector2(0, -3);
        Do("wait 0.05");
        Gone(pig);
    }

    [Fact]
    public void TwoHitsAtOnceKillAPigOrBreakABlockOnce()
    {
        Start();
        Do("wait 1");
        void Hit(string bird, Vector3 at, float vx)
        {
            Rigidbody2D body = Get<Rigidbody2D>(bird);
            body.transform.position = at;
            body.velocity = new Vector2(vx, 0);
        }
        // Each target is struck from both sides at speed 9 in the same step, and the score must
        // rise by its points only once.
        foreach (var (name, points) in new[] { ("猪", 5000), ("普通猪", 5000), ("王猪", 3000), ("木块", 500) })
        {
            GameObject target = Find(name);
            int score = Center.score;
            Hit("黄鸟", target.transform.position + new Vector3(-0.7f, 0, 0), 9);
            Hit("黑鸟", target.transform.position + new Vector3(0.7f, 0, 0), -9);
            Do("wait 0.05");
            Gone(target);
            Assert.Equal(score + points, Center.score);
        }
    }

    [Fact]
    public void APigletAimsAtAFreeBirdThenTheCampElseDies()
    {
        Start("Level-4");
        Do("wait 1.5");
        var first = Spawn(0, 10, 3).GetComponent<弹弓猪仔>();
        Host.Frames(1);
        // The first piglet targets the free bird; with no birds left it targets 难民营, and once 营地
        // is destroyed it is gone within two frames.
        Assert.Equal(Find("蓝鸟").transform.position, first.目标);
        foreach (var bird in Center.飞鸟集.ToList()) Object.Destroy(bird);
        Center.飞鸟集.Clear();
        Host.Frames(1);
        var second = Spawn(0, 10, 3).GetComponent<弹弓猪仔>();
        Host.Frames(1);
        Assert.Equal(Find("难民营").transform.position, second.目标);
        Object.Destroy(Find("营地"));
        Host.Frames(1);
        var third = Spawn(0, 10, 3).GetComponent<弹弓猪仔>();
        Host.Frames(2);
        Gone(third);
    }

    [Fact]
    public void TheMonsterPrefersACloserCampOrRoof()
    {
        Start("Level-4");
        Do("wait 1");
        var monster = Spawn(2, 10, 3).GetComponent<大长脚怪物>();
        // At x=-12 the camp is chosen, at -7 the bird, and after BuyProtect at -5 the roof.
        monster.transform.position = new Vector3(-12, 3, 0);
        Do("wait 0.2");
        Assert.Equal("难民营", monster.aim.name);
        monster.transform.position = new Vector3(-7, 3, 0);
        Do("wait 0.2");
        Assert.Equal("蓝鸟", monster.aim.name);
        Do("button 界面 BuyProtect", "wait 0.5");
        monster.transform.position = new Vector3(-5, 3, 0);
        Do("wait 0.2");
        Assert.Equal("房檐", monster.aim.name);
    }
}
