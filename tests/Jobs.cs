// One short test a job of ../shared/jobs.md, played through the example's levels and commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class Jobs : Game
{
    [Fact]
    public void J1_StartLoadsTheNearestBirdOntoTheSeat()
    {
        // After 0.5 s in Level-5, one of the two start sounds must already be recorded while
        // prepare is still false, so no bird is on the seat yet.
        Start("Level-5");
        Do("wait 0.5");
        Assert.Contains(sounds, s => s == "鸟群叫" || s == "开局鸟叫");
        Assert.False(Center.prepare);
        Do("wait 1");
        // One second later 红鸟 sits exactly on 放鸟点 with every constraint frozen, prepare is true,
        // and both band lines share their point at index 1.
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
        // Pressing at -6 and moving to -6.2 is a pull of only 0.2, which is too short: after
        // release the bird is back on 放鸟点 and isshoot stays false.
        Do("wait 1.5", "press -6 -1.7", "move -6.2 -1.7", "wait 0.1", "release", "wait 0.4");
        GameObject red = Find("红鸟");
        Assert.Equal(Find("放鸟点").transform.position, red.transform.position);
        Assert.False(red.GetComponent<Drag>().isshoot);

        // Moving to -9 asks for a 3-unit pull, yet the bird stops at x -6.9 and 垫垫 at -7.1, so the
        // pull is capped and the pad sits 0.2 behind the bird, where the band's 皮筋连接点 is.
        Do("press -6 -1.7", "move -9 -1.7", "wait 0.1");
        Vector2 pad = Find("垫垫").transform.position;
        Assert.Equal(-6.9f, red.transform.position.x, 3);
        Assert.Equal(-7.1f, pad.x, 3);
        Assert.Equal(Find("垫垫").transform.position, Center.弹弓.皮筋连接点);
        Do("release", "wait 0.05");
        Assert.True(red.GetComponent<Drag>().isshoot);
        // With the capped 0.9 pull to the left, horizontal velocity right after release is 1.1 * 7
        // = 7.7, checked to one decimal.
        Assert.Equal(1.1f * 7, red.GetComponent<Rigidbody2D>().velocity.x, 1);
        Do("wait 0.5");
        Assert.NotNull(Find("屁(Clone)"));
        Do("wait 1.2");
        // 1.7 s after the launch the next bird, 蓝鸟, is on the seat and the camera has moved to
        // positive x.
        Assert.Equal("蓝鸟", Center.弹弓.Bird.name);
        Assert.True(Camera.main.transform.position.x > 0);
    }

    [Fact]
    public void J3_WaitingBirdsHopAfterTheFirstTurn()
    {
        Start();
        Do("wait 1.5");
        // Shoot(0.9, 0.4) presses at -6, -1.7 and moves to -6.9, -2.1 before releasing.
        Shoot(0.9f, 0.4f);
        Do("wait 12");
        Transform black = Find("黑鸟").transform, loaded = Center.弹弓.Bird.transform;
        float top = black.position.y;
        // For 600 frames the loaded bird must stay on 放鸟点 in every frame, while the waiting 黑鸟
        // rises above y -3.1 at least once.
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
        Do("wait 0.3");
        // The click goes through ClickBetweenSteps, so it falls in a frame without a physics step;
        // 红鸟 is replaced by 大红鸟(Clone), which is gone 2.1 s later and leaves 羽毛(Clone).
        ClickBetweenSteps();
        Assert.NotNull(Find("大红鸟(Clone)"));
        Assert.Null(Find("红鸟"));
        Do("wait 2.1");
        Assert.Null(Find("大红鸟(Clone)"));
        Assert.NotNull(Find("羽毛(Clone)"));

        Shoot(0.9f, 0.4f);
        Do("wait 0.3");
        ClickBetweenSteps();
        Do("wait 1.2");
        // 1.2 s after the click on 蓝鸟 its speed is below 0.05; after 2.1 s more, 蓝鸟技能 has played
        // and a 蓝鸟(Clone) exists.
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
        // The horizontal speed of 黄鸟 is read just before a plain click, and the click must raise
        // it by more than 1.5.
        float vx = yellow.velocity.x;
        Do("click 0 0");
        Assert.True(yellow.velocity.x > vx + 1.5f);

        Do("wait 3");
        Shoot(0.9f, 0.4f);
        Do("wait 0.3");
        Transform black = Find("黑鸟").transform;
        Transform pig = Center.全猪集[0].transform;
        // The first pig in 全猪集 is placed 1 unit above 黑鸟, so the explosion from the click must
        // throw it upward faster than 5.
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
        // A single 0.9, 0.4 shot in Level-1 must, within 2.5 s, hit, break a block into 碎片 and
        // kill a pig, leaving one pig in 全猪集.
        Shoot(0.9f, 0.4f);
        Do("wait 2.5");
        Assert.Contains("鸟撞", sounds);
        Assert.NotNull(Find("烟雾(Clone)"));
        Assert.Contains("水果piu", sounds);
        Assert.NotNull(Find("碎片(Clone)"));
        Assert.Contains("猪死了", sounds);
        Assert.Single(Center.全猪集);
        // The floor is 2 * 5000 + 500 + 10 = 10510; because the check uses >=, further hits may
        // add more.
        Assert.True(Center.score >= 2 * 5000 + 500 + 10);
    }

    [Fact]
    public void J6_AStoppedBirdDiesAndTheNextTurnStarts()
    {
        Start();
        Do("wait 1.5");
        // Shoot(0.5, 0) is a flat pull of 0.5; three seconds later 红鸟 lies still with zero
        // velocity but 鸟死了 has not played yet.
        Shoot(0.5f, 0);
        Do("wait 3");
        GameObject red = Find("红鸟");
        Assert.Equal(Vector2.zero, red.GetComponent<Rigidbody2D>().velocity);
        Assert.DoesNotContain("鸟死了", sounds);
        // Seven seconds after that the bird has been removed with 鸟死了, huitime is above 1 and
        // cancontrol is back on.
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
        // Two shots 14 s apart clear Level-1: first 0.72, 0.7, then 0.9, 0.4.
        Shoot(0.72f, 0.7f);
        Do("wait 14");
        Shoot(0.9f, 0.4f);
        Do("wait 14");
        Assert.Empty(Center.全猪集);
        Assert.Contains("鸟欢呼", sounds);
        // The predicate form of Single requires exactly one 胜利 entry, while 鸟欢呼 may appear any
        // number of times.
        Assert.Single(sounds, s => s == "胜利");
        Assert.True(Find("过关菜单").activeSelf);
        Assert.True(Find("下一关").activeSelf);
        // 结束总分 has one child per digit of the score; for example, a score of 33500 gives 5
        // children.
        Assert.Equal(Center.score.ToString().Length, Find("结束总分").transform.childCount);
        // Two birds left, two pigs, the king pig and a block, each paid once; the birds' hits add less
        // than a second round of the birds' 10000.
        int paid = 2 * 10000 + 2 * 5000 + 3000 + 500;
        // paid is 20000 + 10000 + 3000 + 500 = 33500, so the score must fall between 33500 and
        // 53500.
        Assert.InRange(Center.score, paid, paid + 2 * 10000);
    }

    [Fact]
    public void J8_BirdsRunOutBelowLevel4Loses()
    {
        Start();
        Do("wait 1.5");
        // Four flat 0.6 pulls, 2.5 s apart, use up the birds; 12 s later the menu shows with pigs
        // left and 下一关 hidden.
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

    [Fact]
    public void J9_ScorePopupsAndTheTotal()
    {
        Start("Level-4");
        Do("wait 0.5");
        Transform total = Find("总分").transform;
        string Total() => string.Join(" ", Enumerable.Range(0, total.childCount).Select(i => total.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite.name));
        // Level-4 starts with a total of 2000000, and each child of 总分 holds one 数 digit sprite.
        Assert.Equal("数2 数0 数0 数0 数0 数0 数0", Total());
        // The popups for 5000 and 10000 get 4 and 5 children, matching the digit counts of those
        // numbers.
        Center.展示分数(new Vector3(1, 1, 0), 5000, 1, 1);
        Center.展示分数(new Vector3(1, 2, 0), 10000, 2, 1);
        Host.Frames(2);
        var popups = Host.All<分数>().ToList();
        Assert.Equal(new[] { 4, 5 }, popups.Select(p => p.transform.childCount));
        // The first popup is green and the second is red, and the second's first child shows 分1;
        // 0.3 s later the second has grown to scale 2.
        Assert.Equal(Color.green, popups[0].transform.GetChild(0).GetComponent<SpriteRenderer>().color);
        Assert.Equal("分1", popups[1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.red, popups[1].transform.GetChild(4).GetComponent<SpriteRenderer>().color);
        Do("wait 0.3");
        Assert.Equal(new Vector3(2, 2, 2), popups[1].transform.localScale);
        Do("wait 1.2");
        // 1.5 s after they appear every popup is gone, and the total reads 2015000 = 2000000 +
        // 5000 + 10000.
        Assert.Empty(Host.All<分数>());
        Assert.Equal("数2 数0 数1 数5 数0 数0 数0", Total());
    }

    [Fact]
    public void J10_PanZoomFollowAndSky()
    {
        Start();
        // A right-press at 0, 0 dragged 2 to the right pans the camera the other way, to below x
        // -1; 背景会动的树 follows at a tenth of the camera's x.
        Do("wait 1.5", "click 0 3", "rpress 0 0", "move 2 0", "wait 0.5", "rrelease");
        Transform cam = Camera.main.transform, sky = Find("背景会动的树").transform;
        Assert.True(cam.position.x < -1);
        Assert.Equal(cam.position.x / 10, sky.position.x, 2);
        // Three scrolls up give an orthographic size of 3 and one scroll down gives 4, so each
        // scroll changes the size by 1.
        Do("scroll 1", "scroll 1", "scroll 1");
        Assert.Equal(3, Camera.main.orthographicSize, 3);
        Do("scroll -1");
        Assert.Equal(4, Camera.main.orthographicSize, 3);
        Transform layer = sky.GetChild(0);
        // A sky layer moved to local x -31 is wrapped to exactly 22 by the next frame.
        layer.localPosition = new Vector3(-31, 2, 0);
        Host.Frames(1);
        Assert.Equal(22, layer.localPosition.x);

        // In Level-0 the camera moves without input: after 3 s it is at x 1, and 天空0 is at -9.9.
        Host.Load("Level-0");
        Do("wait 3");
        Assert.Equal(1, Camera.main.transform.position.x, 2);
        Assert.Equal(-10 + 0.1f, Find("天空0").transform.position.x, 2);
    }

    [Fact]
    public void J11_PauseRestartLevelsAndQuit()
    {
        Start();
        // The click button of 界面 toggles pause: timeScale 0 with 侧菜单 shown, then timeScale 1 with
        // it hidden.
        Do("wait 1", "button 界面 click");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("侧菜单").activeSelf);
        Do("button 界面 click");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("侧菜单").activeSelf);
        Do("button 界面 出现和消失 侧菜单");
        Assert.True(Find("侧菜单").activeSelf);
        // Each ShowShop press slides 商店 within 0.4 s, first to y 68 and then back to 0.
        Do("button 界面 ShowShop", "wait 0.4");
        Assert.Equal(new Vector2(349, 68), Get<RectTransform>("商店").anchoredPosition);
        Do("button 界面 ShowShop", "wait 0.4");
        Assert.Equal(new Vector2(349, 0), Get<RectTransform>("商店").anchoredPosition);

        GameCenter before = Center;
        // Restarting from the paused state restores timeScale 1 and creates a new GameCenter;
        // nextlevel then goes from Level-1 to Level-2.
        Do("button 界面 click", "button 界面 restart");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(before, Center);
        Do("button 界面 nextlevel");
        Assert.Equal("Level-2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // seletlevel 4 loads a scene that contains 母猪, and quit is observed through
        // Host.QuitCalled.
        Do("button 界面 seletlevel 4");
        Assert.NotNull(Find("母猪"));
        Do("button 界面 quit");
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void J12_BuyTheRoof()
    {
        Start("Level-4");
        // Buying in Level-4 lowers the score from 2000000 to 1900000, sets 是否有房檐, and places 房檐
        // above y 5 over 碗.
        Do("wait 1", "button 界面 BuyProtect");
        GameObject roof = Find("房檐");
        Assert.Equal(Find("碗").transform.position.x, roof.transform.position.x);
        Assert.True(roof.transform.position.y > 5);
        Assert.Equal(1900000, Center.score);
        Assert.True(Center.是否有房檐);
        Do("wait 0.5");
        // Half a second later the roof has landed at y -3.25, and 铁门音效 has played.
        Assert.Equal(-3.25f, roof.transform.position.y);
        Assert.Contains("铁门音效", sounds);
        // At 99999, below the 100000 cost, a second purchase changes nothing: the score is
        // unchanged and only one 房檐 exists.
        Center.score = 99999;
        Do("button 界面 BuyProtect", "wait 0.5");
        Assert.Equal(99999, Center.score);
        Assert.Single(Host.All<房檐>());
    }

    [Fact]
    public void J13_RecruitFromTheCampMenu()
    {
        Start("Level-4");
        // Hovering over the camp at -12.5, 0 sets the x scale of 选择器 to 0.3.
        Do("wait 1", "move -12.5 0", "wait 0.1");
        Assert.Equal(0.3f, Find("选择器").transform.localScale.x);
        // Clicking the camp opens its menu. Starting from 2000000, the score shows each price:
        // -13.25, 0.75 costs 10000 and drops a 红鸟(Clone) over 碗; -11.75, 0.75 costs 20000 for 绿鸟;
        // -13.25, -0.75 costs 700000 for 大白鸟, which is held as 白斩鸡.
        Do("click -12.5 0", "wait 0.5", "click -13.25 0.75", "wait 1.2");
        Assert.Equal(1990000, Center.score);
        Assert.Equal(Find("碗").transform.position.x, Find("红鸟(Clone)").transform.position.x, 1);
        Do("click -11.75 0.75", "wait 0.1");
        Assert.Equal(1970000, Center.score);
        Assert.NotNull(Find("绿鸟"));
        Do("click -13.25 -0.75", "wait 0.1");
        Assert.Equal(1270000, Center.score);
        Assert.Same(Find("大白鸟"), Center.白斩鸡);
        // A repeat click at -13.25, -0.75 and a click at -11.75, -0.75 cost 50000 together, yet 白鸟
        // stays single and two 蓝鸟 exist.
        Do("click -13.25 -0.75", "wait 0.1", "click -11.75 -0.75", "wait 0.1");
        Assert.Equal(1220000, Center.score);
        Assert.Single(Host.All<白鸟>());
        Assert.Equal(2, Host.All<蓝鸟>().Count());
        // At 9999 the 10000 red recruit is refused: the score stays the same and only one
        // 红鸟(Clone) exists.
        Center.score = 9999;
        Do("click -13.25 0.75", "wait 1.2");
        Assert.Equal(9999, Center.score);
        Assert.Single(Host.All<红鸟>(), b => b.name == "红鸟(Clone)");
    }

    [Fact]
    public void J14_PigletsAndFeetHurtTheCamp()
    {
        Start("Level-4");
        Do("wait 1");
        var camp = Get<招募>("难民营");
        // Template 1 dropped on the camp leaves it at health 8, template 0 then takes it to 7, and
        // template 2 removes 营地.
        Spawn(1, -12.5f, -2.35f);
        Do("wait 0.1");
        Assert.Equal(8, camp.health);
        Spawn(0, -12.5f, -2.35f);
        Do("wait 0.1");
        Assert.Equal(7, camp.health);
        Spawn(2, -12.5f, -2.2f);
        Do("wait 0.1");
        Assert.Null(Find("营地"));
    }

    [Fact]
    public void J15_TheSowsPigletIsFlungAtAFreeBird()
    {
        Start("Level-4");
        GameObject piglet = null;
        // Polls up to 1200 frames for the sow's 弹弓猪崽(Clone).
        for (int i = 0; i < 20 * 60 && piglet == null; i++)
        {
            Host.Frames(1);
            piglet = Find("弹弓猪崽(Clone)");
        }
        Host.Frames(1);
        var fling = piglet.GetComponent<弹弓猪仔>();
        // The target is whichever bird in 飞鸟集 stands exactly at the piglet's 目标.
        GameObject bird = Center.飞鸟集.First(b => b.transform.position == fling.目标);
        // The ride must pass within 0.05 of 放猪点; 4.5 s later the target bird is dead, and 5.5 s
        // after that the piglet is gone too.
        Assert.True(RideAndPullBack(piglet, () => fling.isshoot) < 0.05f);
        Do("wait 4.5");
        Gone(bird);
        Assert.Contains("鸟死了", sounds);
        Do("wait 5.5");
        Gone(piglet);

        // A 真猪 spawned at 10, 3 goes through the same ride and pull-back check, but its closest
        // approach is not asserted.
        var real = Spawn(1, 10, 3).GetComponent<真猪>();
        Host.Frames(1);
        RideAndPullBack(real.gameObject, () => real.isshoot);
    }

    // Rides onto the pig slingshot, then pulls back straight against the way it is flung; returns how
    // near the ride came to the seat.
    static float RideAndPullBack(GameObject pig, System.Func<bool> shot)
    {
        // The first loop runs while shot() is true, for up to 120 frames, and keeps the smallest
        // distance to 放猪点.
        float nearest = float.MaxValue;
        for (int i = 0; i < 120 && shot(); i++)
        {
            Host.Frames(1);
            nearest = System.Math.Min(nearest, Vector2.Distance(Find("放猪点").transform.position, pig.transform.position));
        }
        // seat is where the pig stood when shot() turned false; the second loop keeps back as the
        // position one frame before shot() turns true again, which is the end of the pull.
        Vector2 seat = pig.transform.position, back = seat;
        for (int i = 0; i < 30 && !shot(); i++)
        {
            back = pig.transform.position;
            Host.Frames(1);
        }
        // Ten frames after the launch, the flight direction from seat must be more than 175
        // degrees from the pull direction, so the two are nearly opposite.
        Host.Frames(10);
        Assert.True(Vector2.Angle(back - seat, (Vector2)pig.transform.position - seat) > 175);
        return nearest;
    }

    [Fact]
    public void J16_TheMonsterWalksJumpsAndLandsOnABird()
    {
        Start("Level-4");
        Do("wait 1");
        // Template 2 spawned at -3, -3.2 walks left past -3.5 within 1 s.
        var monster = Spawn(2, -3, -3.2f).GetComponent<大长脚怪物>();
        Do("wait 1");
        Assert.True(monster.transform.position.x < -3.5f);
        bool attacked = false;
        // Runs for up to 360 frames until 鸟死了 appears; attacked records whether openattack was
        // ever true during that time, not only at the end.
        for (int i = 0; i < 6 * 60 && !sounds.Contains("鸟死了"); i++)
        {
            Host.Frames(1);
            attacked |= monster.openattack;
        }
        Assert.True(attacked);
        Assert.Contains("飞天", sounds);
        Assert.Contains("鸟死了", sounds);
        Assert.True(Center.飞鸟集.Count < 4);
    }

    [Fact]
    public void J17_TheRoofCrushesPigletsAndWearsOut()
    {
        Start("Level-4");
        Do("wait 1", "button 界面 BuyProtect", "wait 0.5");
        var roof = Get<房檐>("房檐");
        // A template-0 piglet at -4.5, -2.85 hits the landed roof and is destroyed, and the roof's
        // health reads 39 afterwards.
        GameObject piglet = Spawn(0, -4.5f, -2.85f);
        Do("wait 0.1");
        Gone(piglet);
        Assert.Equal(39, roof.health);
        // With health set to 1, the next piglet removes 房檐 and leaves 房檐爆炸(Clone).
        roof.health = 1;
        Spawn(0, -4.5f, -2.85f);
        Do("wait 0.1");
        Gone(roof);
        Assert.NotNull(Find("房檐爆炸(Clone)"));
    }

    [Fact]
    public void J18_AThiefTakesAnEggHome()
    {
        Start("Level-3");
        Do("wait 0.5");
        // Level-3 starts with three eggs in 张全蛋.
        Assert.Equal(3, Center.张全蛋.Count);
        var thief = Get<偷偷猪>("偷偷猪");
        // Waits up to 600 frames for 偷偷猪 to take an egg; the egg then becomes its child, with
        // owner set to it.
        for (int i = 0; i < 10 * 60 && thief.hand == null; i++) Host.Frames(1);
        GameObject egg = thief.hand;
        Assert.Same(thief.transform, egg.transform.parent);
        Assert.Same(thief.gameObject, egg.GetComponent<蛋>().owner);
        Do("wait 6");
        // 6 s later the thief is fading, and 3 s after that it is gone together with the egg,
        // leaving 2.
        Assert.True(thief.GetComponent<SpriteRenderer>().color.a < 1);
        Do("wait 3");
        Gone(thief);
        Assert.Equal(2, Center.张全蛋.Count);

        Transform block = Find("木块").transform, other = Center.张全蛋[0].transform;
        // A 木块 set 0.6 above a remaining egg ends near y -3 after 1 s.
        block.position = other.position + new Vector3(0, 0.6f, 0);
        Do("wait 1");
        Assert.Equal(-3, block.position.y, 1);
    }

    [Fact]
    public void J19_TheGreenBirdFetchesStolenEggs()
    {
        Start("Level-4");
        Do("wait 1", "click -12.5 0", "wait 0.5", "click -11.75 0.75", "wait 0.6");
        var green = Get<greenbird>("绿鸟");
        // 0.6 s after recruiting, 绿鸟 is more than 3 above 鸟巢.
        Assert.True(green.transform.position.y > Find("鸟巢").transform.position.y + 3);
        var thief = Get<偷偷猪>("偷偷猪");
        for (int i = 0; i < 10 * 60 && thief.hand == null; i++) Host.Frames(1);
        GameObject egg = thief.hand;
        // The stolen egg passes to 绿鸟 within 300 frames, and is then released within 180 frames.
        for (int i = 0; i < 5 * 60 && egg.transform.parent != green.transform; i++) Host.Frames(1);
        Assert.Same(green.transform, egg.transform.parent);
        for (int i = 0; i < 3 * 60 && egg.transform.parent != null; i++) Host.Frames(1);
        // For 90 frames after the release the thief is still alive, and the egg rests unparented
        // within 1 of 鸟巢.
        for (int i = 0; i < 90; i++, Host.Frames(1))
        {
            Assert.True(thief != null);
            Assert.Null(egg.transform.parent);
            Assert.True(Vector2.Distance(Find("鸟巢").transform.position, egg.transform.position) < 1);
        }
        // With time set to 0.5, 绿鸟 is destroyed within 1 s.
        green.time = 0.5f;
        Do("wait 1");
        Gone(green);
    }

    [Fact]
    public void J20_TheWhiteBirdWalksCrouchesAndKicks()
    {
        Start("Level-4");
        // The -13.25, -0.75 slot recruits 大白鸟; after 1.1 s it stands at y 0.58, the camera is on
        // its x, and the size is above 6.
        Do("wait 1", "click -12.5 0", "wait 0.5", "click -13.25 -0.75", "wait 1.1");
        var white = Get<白鸟>("大白鸟");
        Transform t = white.transform, cam = Camera.main.transform;
        Assert.Equal(0.58f, t.position.y, 3);
        Assert.Equal(t.position.x, cam.position.x, 3);
        Assert.True(Camera.main.orthographicSize > 6);
        float x = t.position.x;
        // Holding D for half a second moves it right by more than 0.5. S crouches it to y -1.21
        // with 蹲脚 on 左脚, A raises it to 0.83 and flips the sprite, and releasing A unflips it.
        Do("key D", "wait 0.5", "keyup D");
        Assert.True(t.position.x > x + 0.5f);
        Do("key S", "wait 0.1");
        Assert.Equal(-1.21f, t.position.y);
        Assert.Equal("蹲脚", white.左脚.GetComponent<SpriteRenderer>().sprite.name);
        Do("keyup S", "key A", "wait 0.1");
        Assert.Equal(0.83f, t.position.y);
        Assert.True(white.GetComponent<SpriteRenderer>().flipX);
        Do("keyup A");
        Assert.False(white.GetComponent<SpriteRenderer>().flipX);

        // A monster placed 1.3 to the right at the height of 右脚 has 2700 health after a J kick;
        // one set to 300 health dies from the same kick.
        var monster = Spawn(2, t.position.x + 1.3f, white.右脚.position.y).GetComponent<大长脚怪物>();
        Do("key J", "keyup J", "wait 0.1");
        Assert.Equal(2700, monster.health);
        Object.Destroy(monster.gameObject);
        Do("wait 1");
        monster = Spawn(2, t.position.x + 1.3f, white.右脚.position.y).GetComponent<大长脚怪物>();
        monster.health = 300;
        Do("key J", "keyup J", "wait 0.1");
        Gone(monster);

        GameObject block = Find("木块");
        int score = Center.score;
        // A 木块 moved onto 左脚 breaks within 0.1 s and adds 500 to the score.
        block.transform.position = white.左脚.position;
        Do("wait 0.1");
        Gone(block);
        Assert.Equal(score + 500, Center.score);

        int health = white.health;
        // A 炮弹 aimed left hits the bird within 3 s and costs it 100 health; at 100 health, a
        // monster spawned on top of it kills it.
        Do("button 炮弹 setaim -1,0", "wait 3");
        Gone(Find("炮弹"));
        Assert.Equal(health - 100, white.health);
        white.health = 100;
        Spawn(2, t.position.x, t.position.y);
        Do("wait 0.5");
        Gone(white);
    }

    [Fact]
    public void J21_TheShellFliesLeftAndExplodes()
    {
        Start("Level-4");
        Do("wait 1");
        // idle is a copy of 炮弹 placed at 0, 3 that is never aimed.
        GameObject idle = Object.Instantiate(Find("炮弹"));
        idle.transform.position = new Vector3(0, 3, 0);
        Transform shell = Find("炮弹").transform;
        // Aimed left, the shell reaches x -9 in 1 s; a 木块 placed 0.5 ahead of it makes it explode
        // within 0.2 s with 爆炸2.
        Do("button 炮弹 setaim -1,0", "wait 1");
        Assert.Equal(-9, shell.position.x, 1);
        Find("木块").transform.position = shell.position + new Vector3(-0.5f, 0, 0);
        Do("wait 0.2");
        Gone(shell);
        Assert.Contains("爆炸2", sounds);
        Assert.NotNull(Find("爆炸(Clone)"));
        // The idle copy still exists 19.7 s after it was made (1 + 0.2 + 18.5) but is gone by 20.2
        // s.
        Do("wait 18.5");
        Assert.NotNull(idle.transform);
        Do("wait 0.5");
        Gone(idle);
    }

    [Fact]
    public void J22_TheLateSlingshotComesBack()
    {
        Start("Level-5");
        Do("wait 1");
        // In Level-5, 后弹弓 waits at x 6 with its first child hidden.
        Transform late = Find("后弹弓").transform;
        Assert.Equal(6, late.position.x);
        Assert.False(late.GetChild(0).gameObject.activeSelf);
        // Destroying the object held in 什么物体破坏后出现 shows both children within 1.1 s, while the 后右
        // band is still disabled.
        Object.Destroy(late.GetComponent<出现>().什么物体破坏后出现);
        Do("wait 1.1");
        Assert.True(late.GetChild(0).gameObject.activeSelf && late.GetChild(1).gameObject.activeSelf);
        Assert.False(Get<LineRenderer>("后右").enabled);
        Do("wait 2.1");
        // 2.1 s later it has moved to x -3 and both bands are enabled.
        Assert.Equal(-3, late.position.x);
        Assert.True(Get<LineRenderer>("后右").enabled && Get<LineRenderer>("后左").enabled);
    }

    [Fact]
    public void J23_ASoundTakesTheFirstIdleSource()
    {
        Start();
        Do("wait 1");
        var audio = Get<AudioCenter>("AudioCenter");
        // Clearing sounds first means only the calls below are counted.
        sounds.Clear();
        audio.PlaySound("胜利");
        Assert.Equal(new[] { "胜利" }, sounds);
        // With N sources, 胜利 holds the first source, so only N - 1 of the N 消费 calls are recorded;
        // with 4 sources, for example, sounds ends at 4 entries, 胜利 plus three 消费.
        for (int i = 0; i < audio.Audioplayer.Count; i++) audio.PlaySound("消费");
        Assert.Equal(audio.Audioplayer.Count, sounds.Count);
        Assert.Equal("胜利", audio.Audioplayer[0].clip.name);
        Do("wait 0.6");
        // After 0.6 s source 0 is free again, and 拳头 takes it as the first idle source.
        audio.PlaySound("拳头");
        Assert.Equal("拳头", audio.Audioplayer[0].clip.name);
    }

    [Fact]
    public void J24_CursorTreeSmokeAndDebris()
    {
        Start();
        Do("wait 0.1", "press 1 1");
        var hand = Get<手>("手");
        // Pressing at 1, 1 puts 手 at that point's screen position with sprite 拳头, and releasing
        // switches the sprite to 手指.
        Assert.Equal((Vector2)Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0)), (Vector2)hand.GetComponent<RectTransform>().position);
        Assert.Same(hand.拳头, hand.GetComponent<UnityEngine.UI.Image>().sprite);
        Do("release");
        Assert.Same(hand.手指, hand.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Contains(Get<SpriteRenderer>("树").sprite, Get<树>("树").states);

        // A copy of the 烟雾 from 红鸟's Drag drifts, shrinks below scale 1 and rotates within 1 s; it
        // and a copy of the block's fx are both gone 2.1 s later.
        var smoke = Object.Instantiate(Get<Drag>("红鸟").烟雾).transform;
        Host.Frames(2);
        Vector3 at = smoke.position;
        Do("wait 1");
        Assert.True(smoke.localScale.x < 1 && smoke.eulerAngles.z != 0);
        Assert.NotEqual(at, smoke.position);
        var debris = Object.Instantiate(Get<block>("木块").fx).transform;
        Do("wait 2.1");
        Gone(smoke);
        Gone(debris);
    }
}
