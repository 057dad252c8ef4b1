// The host's part of the scenes: each level's objects and prefabs built in code, as the scene files would hold
// them. Art is blank placeholder sprites; positions and numbers are the host's choice.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code. Register pairs the title scene and Level-1 to Level-5 with builder
/// methods. Each builder creates its objects through the same few helpers, which name, place,
/// parent, draw and give bodies to them. A level first makes one set of effect prefabs and hands
/// those same objects to each bird, block and pig that spawns effects. Level adds content by
/// number: an extra block from 2, the nest from 3, the camp and a 2,000,000 starting score from 4,
/// and a second, hidden sling at 5. Positions are chosen so that grounded bodies start resting on
/// the ground or on one another.
/// </summary>
public static class Levels
{
    // Every sound name the game plays.
    static readonly string[] Sounds =
    {
        "鸟群叫", "开局鸟叫", "消费", "鸟欢呼", "胜利", "拉弹弓", "红鸟飞", "蓝鸟技能", "拳头", "铁门音效", "飞天", "爆炸2",
        "猪受伤", "水果piu", "鸟死了", "鸟撞", "猪死了", "木头撞",
    };

    /// <summary>
    /// Level-0 is the title scene, and levels 1 to 5 share one builder that takes the level number.
    /// </summary>
    public static void Register()
    {
        Host.Scene("Level-0", Title);
        for (int n = 1; n <= 5; n++)
        {
            // A fresh copy for each pass is needed because the for variable is one variable shared
            // by all passes. Lambdas capturing n directly would all build Level(6) when called
            // after the loop.
            int level = n;
            Host.Scene("Level-" + n, () => Level(level));
        }
    }

    /// <summary>
    /// Every sprite is a blank of the given size, 1 by 1 unless stated, told apart only by its
    /// name.
    /// </summary>
    static Sprite Art(string name, float w = 1, float h = 1) => new Sprite(name, new Vector2(w, h));
    /// <summary>
    /// Numbered frames: Arts("树", 3) gives the sprites 树0, 树1 and 树2 in that order.
    /// </summary>
    static List<Sprite> Arts(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + i)).ToList();

    /// <summary>
    /// The position is set after parenting and in world terms. Its z is copied from the parent, or
    /// is 0 at the top level, so a child starts at its parent's depth.
    /// </summary>
    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localScale = Vector3.one;
        g.transform.position = new Vector3(x, y, parent == null ? 0 : parent.transform.position.z);
        return g;
    }

    /// <summary>
    /// The sprite takes the object's name, so a caller that needs another size, as Block does,
    /// replaces it afterwards.
    /// </summary>
    static GameObject Drawn(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = Obj(name, x, y, parent, tag);
        g.AddComponent<SpriteRenderer>().sprite = Art(name);
        return g;
    }

    /// <summary>
    /// Adds the Rigidbody2D before the collider and returns the collider, so the caller can set its
    /// radius or size in the same expression. Mass defaults to 1.
    /// </summary>
    static T Body<T>(GameObject g, float mass = 1) where T : Collider2D
    {
        g.AddComponent<Rigidbody2D>().mass = mass;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The object is built in the scene like any other and handed to Host.Asset, and callers keep
    /// whatever that returns as the template to spawn from.
    /// </summary>
    static GameObject Prefab(GameObject g) => Host.Asset(g);

    /// <summary>
    /// Puts three sky tiles at x -10, 6 and 22, 16 apart, and a tree with three state frames under
    /// one parent. The parent's z is set last, after the pieces have been built at z 0.
    /// </summary>
    static GameObject Sky(float z)
    {
        GameObject sky = Obj("背景会动的树", 0, 0);
        for (int i = 0; i < 3; i++) Drawn("天空" + i, -10 + 16 * i, 2, sky);
        GameObject tree = Drawn("树", -2, -2.5f, sky);
        tree.AddComponent<树>().states = Arts("树", 3);
        sky.transform.position = new Vector3(0, 0, z);
        return sky;
    }

    /// <summary>
    /// Sky at z 10 and camera at z -10, the same layout Level uses, but with begincamera in place
    /// of the level's camera script.
    /// </summary>
    static void Title()
    {
        GameObject sky = Sky(10);
        GameObject cam = Obj("Main Camera", 0, 0, null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<begincamera>().背景 = sky;
    }

    // Feathers, smoke, puff, pad, debris and blasts: the small prefabs the birds, blocks and pigs spawn.
    sealed class Effects
    {
        public GameObject feather, smoke, puff, pad, debris, boom, dead;
    }

    /// <summary>
    /// Built once per level. Every bird, block, pig and recruit given an effect receives these same
    /// objects, so a change to one prefab here reaches all of its users.
    /// </summary>
    static Effects MakeEffects()
    {
        var e = new Effects();
        e.feather = Prefab(Drawn("羽毛", 0, 0));
        e.feather.AddComponent<Rigidbody2D>();
        var fx = e.feather.AddComponent<Fx>();
        fx.Fxs = Arts("羽毛", 2);
        fx.size = 1;
        e.smoke = Prefab(Drawn("烟雾", 0, 0));
        e.smoke.AddComponent<Smoke>();
        e.puff = Prefab(Drawn("屁", 0, 0));
        e.pad = Prefab(Drawn("垫", 0, 0));
        e.debris = Prefab(Drawn("碎片", 0, 0));
        e.debris.AddComponent<Rigidbody2D>();
        // Unlike the feathers, the debris has three frames, falls, is half size and has a count
        // cap of 4.
        var d = e.debris.AddComponent<Fx>();
        d.Fxs = Arts("碎片", 3);
        d.是否下落 = true;
        d.size = 0.5f;
        d.maxfxcount = 4;
        e.boom = Prefab(Drawn("爆炸", 0, 0));
        e.boom.AddComponent<boom>();
        e.dead = Prefab(Drawn("死特效", 0, 0));
        return e;
    }

    /// <summary>
    /// Every small bird starts on the ground: y -3.25 minus radius 0.25 puts its bottom at -3.5,
    /// the ground's top in Level. The bird's own script T is added last, after Drag and its effects
    /// are set.
    /// </summary>
    static GameObject Bird<T>(string name, float x, Effects e, GameObject parent = null) where T : MonoBehaviour
    {
        GameObject b = Drawn(name, x, -3.25f, parent, "Player");
        b.AddComponent<Animator>();
        Body<CircleCollider2D>(b).radius = 0.25f;
        var drag = b.AddComponent<Drag>();
        drag.羽毛特效 = new List<GameObject> { e.feather };
        drag.屁 = e.puff;
        drag.烟雾 = e.smoke;
        drag.垫 = e.pad;
        drag.死了的声音 = "鸟死了";
        drag.碰撞的声音 = new List<string> { "鸟撞" };
        b.AddComponent<T>();
        return b;
    }

    /// <summary>
    /// Makes two birds: a large red template at the origin with radius 0.5, twice the small bird's,
    /// and the small red bird in the queue, whose 红鸟能力 points at it. Returns the small one.
    /// </summary>
    static GameObject RedBird(float x, Effects e)
    {
        GameObject big = Prefab(Drawn("大红鸟", 0, 0, null, "Player"));
        Body<CircleCollider2D>(big).radius = 0.5f;
        var b = big.AddComponent<大红鸟>();
        b.烟雾 = e.smoke;
        b.羽毛特效 = new List<GameObject> { e.feather };
        GameObject red = Bird<红鸟>("红鸟", x, e);
        red.AddComponent<红鸟能力>().BigBird = big;
        return red;
    }

    static GameObject BlackBird(float x, Effects e)
    {
        GameObject black = Bird<黑鸟>("黑鸟", x, e);
        black.GetComponent<黑鸟>().boom = e.boom;
        return black;
    }

    /// <summary>
    /// Two states, with the second 血线 at half the first. The cast comes before the division, so
    /// health 4 gives 4 and 2, health 5 gives 5 and 2, and health 50 gives 50 and 25.
    /// </summary>
    static 猪的基础 PigBase(GameObject g, float health, Effects e)
    {
        var p = g.AddComponent<猪的基础>();
        p.health = health;
        p.死特效 = e.dead;
        p.所有状态 = new List<猪的基础.状态>
        {
            new 猪的基础.状态 { 血线 = (int)health, 普通状态 = Art("猪"), 笑 = Art("猪笑"), 眨眼 = Art("猪眨眼") },
            new 猪的基础.状态 { 血线 = (int)health / 2, 普通状态 = Art("猪伤"), 笑 = Art("猪伤笑"), 眨眼 = Art("猪伤眨眼") },
        };
        return p;
    }

    /// <summary>
    /// Builds a wooden block w by h centred at (x, y), tagged build. The drawn 1-by-1 sprite is
    /// replaced by one of the block's size, and the box collider matches that size. Every block
    /// starts at health 8.
    /// </summary>
    static GameObject Block(float x, float y, float w, float h, Effects e)
    {
        GameObject g = Drawn("木块", x, y, null, "build");
        g.GetComponent<SpriteRenderer>().sprite = Art("木块", w, h);
        Body<BoxCollider2D>(g).size = new Vector2(w, h);
        var b = g.AddComponent<block>();
        b.states = Arts("木块", 3);
        b.fx = e.debris;
        b.boom = e.boom;
        b.hitsounds = new List<string> { "木头撞" };
        b.health = 8;
        return g;
    }

    // The digit images the scene holds for a number shown at load (none: 数字.Start draws 0).
    static 数字 Digits(string name, GameObject parent, int shown = 0)
    {
        // Each call makes its own digit template, so the two counters in Interface do not share
        // one.
        GameObject digit = Prefab(Obj("数字图", 0, 0));
        digit.AddComponent<Image>();
        var d = Obj(name, 0, 0, parent).AddComponent<数字>();
        d.Numbers = Arts("数", 10);
        d.数字模板 = digit;
        if (shown > 0) d.SetNumber(shown);
        return d;
    }

    /// <summary>
    /// score is the total shown from load. The side menu, pause menu and level-end menu start
    /// inactive. The level-end menu is switched off only after its score and next-level button have
    /// been parented to it.
    /// </summary>
    static void Interface(int score)
    {
        GameObject ui = Obj("界面", 0, 0);
        var u = ui.AddComponent<ui界面>();
        u.暂停按钮 = Obj("暂停按钮", 0, 0, ui);
        u.背景 = Obj("背景", 0, 0, ui);
        u.侧菜单 = Obj("侧菜单", 0, 0, ui);
        u.侧菜单.SetActive(false);
        u.界面 = Obj("暂停菜单", 0, 0, ui);
        u.界面.SetActive(false);
        u.展示总分 = Digits("总分", ui, score);
        u.过关菜单 = Obj("过关菜单", 0, 0, ui);
        u.结束总分 = Digits("结束总分", u.过关菜单);
        u.过关的下一关按钮 = Obj("下一关", 0, 0, u.过关菜单);
        u.过关菜单.SetActive(false);
        u.商店 = Obj("商店", 0, 0, ui);
        u.商店.AddComponent<RectTransform>().anchoredPosition = new Vector2(349, 0);
        u.房檐 = Prefab(Drawn("房檐", 0, 0));
        // 房檐 is a template with a 3-by-0.5 box whose body is frozen on every axis.
        Body<BoxCollider2D>(u.房檐).size = new Vector2(3, 0.5f);
        u.房檐.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        var roof = u.房檐.AddComponent<房檐>();
        roof.boom = Prefab(Drawn("房檐爆炸", 0, 0));

        GameObject hand = Obj("手", 0, 0, ui);
        hand.AddComponent<RectTransform>();
        hand.AddComponent<Image>();
        var h = hand.AddComponent<手>();
        h.拳头 = Art("拳头");
        h.手指 = Art("手指");
    }

    static void Level(int n)
    {
        // Levels 4 and 5 start with 2,000,000 points and earlier ones with 0. The same value goes
        // to the interface's shown total and to GameCenter.score at the end.
        int points = n >= 4 ? 2000000 : 0;
        Effects e = MakeEffects();
        GameObject sky = Sky(10);

        var audio = Obj("AudioCenter", 0, 0).AddComponent<AudioCenter>();
        // One clip per entry in Sounds, named as that entry, so a sound has a clip only if its
        // name is listed in Sounds.
        audio.Audios = Sounds.Select(s => new AudioCenter.Audio { name = s, audio = new AudioClip(s, 0.5f) }).ToList();
        // Enough sources for the blocks' hits at load and the opening cry after them.
        for (int i = 0; i < 16; i++) audio.Audioplayer.Add(audio.gameObject.AddComponent<AudioSource>());

        GameObject cam = Obj("Main Camera", 0, 0, null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<相机>().背景 = sky;

        // The ground is 400 wide and 2 tall at y -4.5, so its top is at -3.5. The birds, pigs and
        // block posts below are placed so their bottoms sit exactly there.
        Obj("Ground", 0, -4.5f, null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(400, 2);
        // The sling at x -6, with its bird point 0.9 higher and the two band ends 0.2 to either
        // side of it.
        GameObject sling = Obj("弹弓", -6, -2.6f);
        sling.AddComponent<弹弓>();
        Drawn("弹弓架", -6, -2.6f, sling);
        Obj("放鸟点", -6, -1.7f, sling);
        Obj("Right", -5.8f, -1.7f, sling).AddComponent<LineRenderer>();
        Obj("Left", -6.2f, -1.7f, sling).AddComponent<LineRenderer>();
        Obj("EnemyPoint", 8, 0);
        Interface(points);

        // The queue along the ground: red at -7, then blue, yellow and black 0.7 apart from -9.5
        // backwards.
        RedBird(-7, e);
        Bird<蓝鸟>("蓝鸟", -9.5f, e);
        Bird<黄鸟>("黄鸟", -10.2f, e);
        BlackBird(-10.9f, e);

        // The ground pigs at y -3.2 with radius 0.3 have their bottoms at -3.5, on the ground.
        GameObject pig = Drawn("猪", 5, -3.2f, null, "Enemy");
        Body<CircleCollider2D>(pig).radius = 0.3f;
        pig.AddComponent<Animator>();
        var p = pig.AddComponent<Pig>();
        p.states = Arts("猪", 3);
        p.health = 2;
        p.fx = e.debris;
        p.boom = e.boom;
        p.死了的声音 = "猪死了";
        GameObject common = Drawn("普通猪", 7.5f, -3.2f, null, "Enemy");
        Body<CircleCollider2D>(common).radius = 0.3f;
        var c = common.AddComponent<普通猪>();
        c.states = Arts("普通猪", 3);
        c.fx = e.debris;
        c.boom = e.boom;
        c.死了的声音 = "猪死了";
        GameObject based = Drawn("王猪", 7.5f, -1.8f, null, "Enemy");
        Body<CircleCollider2D>(based).radius = 0.3f;
        // 王猪 rests on the plank: centre -1.8 minus radius 0.3 is -2.1, the plank's top.
        PigBase(based, 4, e).分数 = 3000;

        // The two posts, 0.4 by 1 at y -3, stand from -3.5 to -2.5. The 3-wide plank at -2.3 spans
        // x 6 to 9 across both posts, from -2.5 to -2.1.
        Block(6.25f, -3, 0.4f, 1, e);
        Block(8.75f, -3, 0.4f, 1, e);
        Block(7.5f, -2.3f, 3, 0.4f, e);
        if (n >= 2) Block(11, -3, 0.4f, 1, e);

        if (n >= 3) Nest(e);
        if (n >= 4) Camp(e);
        if (n >= 5)
        {
            // Level 5 adds a second sling at x -3 whose frame, seat and band lines all start
            // hidden. Its 出现 gets the extra block at x 12 and 出现时间 20.
            GameObject late = Obj("后弹弓", -3, -2.6f);
            GameObject frame = Obj("后弹弓架", -3, -2.6f, late);
            Drawn("后架左", -3.1f, -2.6f, frame);
            Drawn("后架右", -2.9f, -2.6f, frame);
            Obj("后右", -2.8f, -1.7f, frame).AddComponent<LineRenderer>().enabled = false;
            Obj("后左", -3.2f, -1.7f, frame).AddComponent<LineRenderer>().enabled = false;
            Obj("后座", -3, -1.7f, late).SetActive(false);
            frame.SetActive(false);
            var show = late.AddComponent<出现>();
            show.什么物体破坏后出现 = Block(12, -3, 0.4f, 1, e);
            show.出现时间 = 20;
        }
        // Made last, so its Start runs after the birds, pigs and blocks have registered.
        var center = Obj("GameCenter", 0, 0).AddComponent<GameCenter>();
        center.ForwardBackSize = new float[] { 5, 9 };
        center.分数显示 = Prefab(Obj("分数显示", 0, 0));
        var score = center.分数显示.AddComponent<分数>();
        score.Numbers = Arts("分", 10);
        score.数字模板 = Prefab(Drawn("分数字", 0, 0));
        // The same starting points the interface shows.
        center.score = points;
    }

    /// <summary>
    /// Three eggs sit frozen on the nest at x -3.3, -3.0 and -2.7. The thief pig is a frozen
    /// template with an eye child, handed to the point at (1, -3.2) with movespeed 0.5 and
    /// spawntime 20.
    /// </summary>
    static void Nest(Effects e)
    {
        Drawn("鸟巢", -3, -3.4f);
        for (int i = 0; i < 3; i++)
        {
            GameObject egg = Drawn("蛋", -3.3f + 0.3f * i, -3.3f, null);
            Body<CircleCollider2D>(egg).radius = 0.15f;
            egg.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            egg.AddComponent<蛋>();
        }
        GameObject thief = Prefab(Drawn("偷偷猪", 0, 0, null, "Enemy"));
        Body<CircleCollider2D>(thief).radius = 0.2f;
        thief.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        thief.AddComponent<偷偷猪>();
        Drawn("偷偷猪眼", 0, 0, thief);
        var spawn = Obj("刷偷偷猪的点", 1, -3.2f).AddComponent<刷偷偷猪的点>();
        spawn.偷偷猪 = thief;
        spawn.movespeed = 0.5f;
        spawn.spawntime = 20;
    }

    static void Camp(Effects e)
    {
        GameObject bowl = Drawn("碗", -4.5f, -3.4f);
        GameObject camp = Obj("营地", -12.5f, -3);
        GameObject refuge = Drawn("难民营", -12.5f, -3, camp);
        refuge.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        var recruit = refuge.AddComponent<招募>();
        recruit.spawnfx = Prefab(Drawn("招募特效", 0, 0));
        recruit.羽毛特效 = new List<GameObject> { e.feather };
        recruit.烟雾 = e.smoke;

        // RedBird puts a small red bird in the scene, and that bird is then made a template. Its
        // big-bird template was already made inside RedBird.
        GameObject red = Prefab(RedBird(0, e));
        GameObject green = Prefab(Drawn("绿鸟", 0, 0, null, "Player"));
        green.AddComponent<greenbird>().boom = e.boom;
        GameObject white = Prefab(Drawn("大白鸟", 0, 0));
        Body<BoxCollider2D>(white).size = new Vector2(1.5f, 2);
        white.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        string[] limbs = { "左脚", "右脚", "左手", "右手" };
        // i picks the side by parity and the height by half: 左脚 (-0.4, -3.3), 右脚 (0.4, -3.3), 左手
        // (-0.4, -1), 右手 (0.4, -1). The i >= 2 skip means only the two feet get colliders and 脚.
        for (int i = 0; i < 4; i++)
        {
            GameObject limb = Drawn(limbs[i], i % 2 == 0 ? -0.4f : 0.4f, i < 2 ? -3.3f : -1, white);
            if (i >= 2) continue;
            limb.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 1.2f);
            limb.AddComponent<脚>().受伤特效 = e.dead;
        }
        var w = white.AddComponent<白鸟>();
        w.脚 = new[] { Art("脚"), Art("蹲脚") };
        w.表情管理 = new[] { Art("白鸟"), Art("白鸟怒"), Art("白鸟痛") };
        GameObject blue = Prefab(Bird<蓝鸟>("蓝鸟", 0, e));
        // The menu options below carry 招募索引 0 to 3, in the same order as this list: red, green,
        // white, blue.
        recruit.birds = new List<GameObject> { red, green, white, blue };

        GameObject menu = Drawn("选择器", -12.5f, 0);
        menu.AddComponent<CircleCollider2D>().radius = 1;
        var chooser = menu.AddComponent<选择器>();
        chooser.难民营 = refuge;
        // The chooser is scaled to a quarter after its collider is added. The options are then
        // placed by local position at its corners.
        menu.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        for (int i = 0; i < 4; i++)
        {
            GameObject option = Drawn("难民" + i, 0, 0, menu);
            // The options sit at local (-3, 3), (3, 3), (-3, -3) and (3, -3). A local z of -1 puts
            // each nearer the camera than the chooser, so where their circles overlap its circle,
            // the mouse hover picks the option.
            option.transform.localPosition = new Vector3(i % 2 == 0 ? -3 : 3, i < 2 ? 3 : -3, -1);
            option.AddComponent<CircleCollider2D>().radius = 1;
            option.AddComponent<选择要招募的难民>().招募索引 = i;
            Drawn("价签" + i, 0, 0, option);
        }

        GameObject sow = Drawn("母猪", 10.5f, -3.2f, null, "Enemy");
        Body<CircleCollider2D>(sow).radius = 0.3f;
        // The sow has health 20, so its states switch at 20 and 10.
        PigBase(sow, 20, e);
        GameObject piglet = Prefab(Drawn("弹弓猪崽", 0, 0, null, "Enemy"));
        Body<CircleCollider2D>(piglet).radius = 0.2f;
        PigBase(piglet, 50, e);
        piglet.AddComponent<弹弓猪仔>();
        GameObject real = Prefab(Drawn("真猪", 0, 0, null, "Enemy"));
        Body<CircleCollider2D>(real).radius = 0.2f;
        PigBase(real, 50, e);
        real.AddComponent<真猪>();
        GameObject monster = Prefab(Drawn("长脚大怪", 0, 0, null, "Enemy"));
        Body<BoxCollider2D>(monster).size = new Vector2(1, 1);
        monster.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        // The monster's two feet, left at -0.3 and right at 0.3, 0.6 below its centre, are the
        // only parts with 猪脚.
        for (int i = 0; i < 2; i++)
        {
            GameObject foot = Drawn(i == 0 ? "怪左脚" : "怪右脚", i == 0 ? -0.3f : 0.3f, -0.6f, monster);
            foot.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.4f);
            foot.AddComponent<猪脚>().受伤特效 = e.dead;
        }
        monster.AddComponent<大长脚怪物>().飞天特效 = e.smoke;
        var mother = sow.AddComponent<母猪>();
        // The sow's three templates are the sling piglet, the real pig and the long-legged
        // monster, with 出崽速度 8.
        mother.猪仔模板 = new List<GameObject> { piglet, real, monster };
        mother.出崽速度 = 8;

        // The pigs' sling at x 6 mirrors the birds' at x -6, with the same 0.9 rise and 0.2 band
        // offsets.
        GameObject pigSling = Obj("猪弹弓", 6, -2.6f);
        pigSling.AddComponent<猪弹弓>();
        Drawn("猪弹弓架", 6, -2.6f, pigSling);
        Obj("放猪点", 6, -1.7f, pigSling);
        Obj("右", 6.2f, -1.7f, pigSling).AddComponent<LineRenderer>();
        Obj("左", 5.8f, -1.7f, pigSling).AddComponent<LineRenderer>();

        // The shell hangs frozen at (-5, 1.6).
        GameObject shell = Drawn("炮弹", -5, 1.6f);
        Body<CircleCollider2D>(shell).radius = 0.2f;
        shell.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        shell.AddComponent<炮弹>().boom = e.boom;
    }
}
