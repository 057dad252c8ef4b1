/*
 * Runs a slingshot level: score and spending, loading the next bird onto 弹弓, following a launched
 * bird with the camera, and deciding win or loss. Start finds the scene objects by name and
 * launches two coroutines. 上膛 loads a bird, and 判断蛋蛋还有没有 polls every 3 seconds for no pigs, no
 * birds or lost 张全蛋. A launched bird can stop, fly past EnemyCenter or be cut off by movecamera.
 * Then 相机跟随 waits for buildings and pigs to come to rest and starts 回来, which reloads and picks
 * win, loss or another turn. Blocks register themselves in 建筑集.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using DG.Tweening;

public static class MyTools
{
    public static Vector3 GetBezierPoint(float t, Vector3 start, Vector3 center , Vector3 end)
    {
        // Quadratic Bézier: t = 0 gives start, t = 1 gives end, and t = 0.5 gives 0.25·start +
        // 0.5·center + 0.25·end. t is not clamped to 0..1.
        return (1 - t) * (1 - t) * start + 2 * t * (1 - t) * center + t * t * end;
    }
}

public class GameCenter : MonoBehaviour {

    /// <summary>
    /// 上膛 loads a bird only while this is true and 弹弓.Bird is null. ExchangeBird sets it back to
    /// true after a launch.
    /// </summary>
    public bool isblank = true;//待发射的清空吧喔
    public 弹弓 弹弓;//弹弓
    public GameObject 正在发射的鸟;//正在被发射的鸟
    public List<GameObject> 飞鸟集;//存储所有鸟
    public List<GameObject> 全猪集;//存储所有猪猪
    /// <summary>
    /// Filled by block.Start and shrunk by block as pieces break. 相机跟随 waits until none of these is
    /// moving before ending a turn.
    /// </summary>
    public List<GameObject> 建筑集;
    /// <summary>
    /// From level 3 on, the level is lost once no entry here is alive while 白斩鸡 is null.
    /// </summary>
    public List<GameObject> 张全蛋;
    public 相机 相机;//相机控制场景移动

    public GameObject EnemyCenter;//敌方根据位置
    public bool prepare = false;
    public List<Transform> skylist;
    public int huitime = 1;//鸟回合次数
    public bool cancontrol = true;
    public Coroutine hui;
    public List<GameObject> 屁屁轨迹;
    /// <summary>
    /// Index 1 is the orthographic size at or above which 相机跟随 stops panning right, so at least two
    /// entries are needed.
    /// </summary>
    public float[] ForwardBackSize;//镜头身后限制

    private float hight;
    private bool 赢过;
    /// <summary>
    /// Setting this during 相机跟随 ends the follow and keeps it from starting 回来.
    /// </summary>
    public bool movecamera = false;
    public GameObject 分数显示;
    public ui界面 界面;//输了赢了
    public int score;//分数
    public AudioCenter AC;
    public bool 是否有房檐;
    public GameObject 白斩鸡;
    public string[] 开局叫 = new string[] { "鸟群叫", "开局鸟叫" };
    public int nowlevel = 1;
    public bool ispressbird = true;
    /// <summary>
    /// Spawns a score popup at pos and adds number to score. A negative number lowers the score.
    /// </summary>
    public void 展示分数(Vector3 pos,int number,float size,float time)
    {
        GameObject temp = Instantiate(分数显示);
        temp.GetComponent<分数>().setbase(number, size, time);
        temp.transform.position = pos;
        score += number;
        界面.setscore(score);
    }
    /// <summary>
    /// Deducts only when the balance covers the cost. With score 300, a cost of 300 succeeds and
    /// leaves 0. A cost of 301 returns false and changes nothing.
    /// </summary>
    public bool 花钱(Vector3 pos, int number, float size, float time)
    {
        if (score - number >= 0)
        {
            GameObject temp = Instantiate(分数显示);
            temp.GetComponent<分数>().setbase(number, size, time);
            temp.transform.position = pos;
            score -= number;
            界面.setscore(score);
            AC.PlaySound("消费");
            return true;
        }
        else
        {
            return false;
        }
    }
    private void Awake()
    {
        Application.targetFrameRate = 60;    
    }
    public void PlaySound(string sound)
    {
        StartCoroutine(播放(sound));
    }
    /// <summary>
    /// Sounds can be requested before AC is found, so this polls every 0.1 s until AC is set.
    /// Start's opening call depends on this, because it runs before AC is assigned.
    /// </summary>
    IEnumerator 播放(string sound)
    {
        while(AC == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        AC.PlaySound(sound);
    }
    void Start () {
        
        PlaySound(开局叫[UnityEngine.Random.Range(0, 开局叫.Length)]);
        相机 = Camera.main.GetComponent<相机>();
        AC = GameObject.Find("AudioCenter").GetComponent<AudioCenter>();
        EnemyCenter = GameObject.Find("EnemyPoint");
        弹弓 = GameObject.Find("弹弓").GetComponent<弹弓>();
        界面 = GameObject.Find("界面").GetComponent<ui界面>();
        // The sky layers collected here are wrapped by Update and shifted by 展示敌方.
        for(int i = 0; i < 相机.背景.transform.childCount; i++)
        {
            skylist.Add(相机.背景.transform.GetChild(i));
        }
        StartCoroutine(上膛());
        StartCoroutine(判断蛋蛋还有没有());
    }
    IEnumerator 判断蛋蛋还有没有()
    {
        // The part after the first '-' of the scene name becomes nowlevel. A name without '-'
        // throws IndexOutOfRangeException, and a non-numeric part throws FormatException.
        Scene temp = SceneManager.GetActiveScene();  //获取当前场景
        string[] split = temp.name.Split('-');
        nowlevel = int.Parse(split[1]);
        while (true)
        {
            if (nowlevel >= 3)
            {
                // Unity's == null also matches destroyed objects, so entries that have been
                // destroyed count as dead.
                if (张全蛋.Count <= 0 && 白斩鸡 == null)
                {
                    输了();
                    break;
                }
                else if (白斩鸡 == null)
                {
                    bool alldie = true;
                    foreach (GameObject d in 张全蛋)
                    {
                        if (d != null)
                        {
                            alldie = false;
                        }
                    }
                    if (alldie)
                    {
                        输了();
                        break;
                    }
                }
            }

            // No pigs left ends polling, and 回来 reports the win.
            if (全猪集.Count == 0)
            {
                cancontrol = false;
                PlaySound("鸟欢呼");
                StartCoroutine(回来(1));
                break;
            }
            // With no birds left and none in flight, 回来 starts but polling continues, so this
            // branch can fire again every 3 seconds.
            if (飞鸟集.Count == 0 && 正在发射的鸟 == null)
            {
                StartCoroutine(回来(1));
            }
            yield return new WaitForSeconds(3);
        }
    }
    private void 赢了()
    {
        // Tells every remaining bird's Drag that the level is won.
        foreach (GameObject d in 飞鸟集)
        {
            d.GetComponent<Drag>().win();
        }
    }
    /// <summary>
    /// Pans the camera to EnemyCenter over 3 seconds while shifting each sky layer 2 units right.
    /// </summary>
    IEnumerator 展示敌方()
    {
        yield return new WaitForSeconds(3f);
        相机.transform.DOMoveX(EnemyCenter.transform.position.x, 3);
        foreach(Transform d in skylist)
        {
            d.DOMoveX(d.transform.position.x+2,3);
        }
        yield return new WaitForSeconds(3f);
    }
    /// <summary>
    /// Ends a turn. It re-enables idle jumping for the waiting birds, tries to load the next bird,
    /// then picks an outcome: win when no pigs remain, loss or continued play when the birds run
    /// out, and otherwise control returns with another 上膛.
    /// </summary>
    public IEnumerator 回来(int time)
    {
        foreach (GameObject d in 飞鸟集)
        {
            d.GetComponent<Drag>().jumpstart = true;
        }
        StartCoroutine(上膛());
        cancontrol = false;
        if (!cancontrol)
        {
            
            if (全猪集.Count == 0)
            {
                // Several callers reach the win; it is paid and shown once.
                if (赢过)
                {
                    yield break;
                }
                赢过 = true;
                赢了();
                yield return new WaitForSeconds(2);
                界面.over(true);
                PlaySound("胜利");
            }
            else if(飞鸟集.Count == 0)
            {
                // Out of birds, a level below 4 is always lost. From level 4 it is lost only with
                // score 0 or less. With score 200, play continues and 上膛 is retried every half
                // second while the slot stays empty.
                if(nowlevel >= 4 && score <= 0)
                {
                    界面.over(false);
                    cancontrol = false;
                }
                else if (nowlevel < 4)
                {
                    界面.over(false);
                    cancontrol = false;
                }
                else
                {
                    cancontrol = true;
                    while (弹弓.Bird == null && isblank)
                    {
                        StartCoroutine(上膛());
                        yield return new WaitForSeconds(0.5f);
                    }
                }
                
               
            }
            else
            {
                cancontrol = true;
                StartCoroutine(上膛());
            }
        }
        huitime++;
    }
    public void 输了()
    {
        cancontrol = false;
        界面.over(false);
    }
    /// <summary>
    /// Polls GetBird every 0.1 s until it returns a bird other than 正在发射的鸟. Only null results add
    /// 0.1 to time, so after about 50 empty polls (5 s) it gives up and just prints. The slot check
    /// runs only on entry, and Start, 回来 and 相机跟随 each start a copy, so several copies can run at
    /// once.
    /// </summary>
    public IEnumerator 上膛()
    {
        float time = 0;
        if (弹弓.Bird == null && isblank)
        {
            GameObject mybird = 正在发射的鸟;
            while (mybird == 正在发射的鸟 || mybird == null)
            {
                mybird = GetBird();
                if (mybird == null)
                {
                    time += 0.1f;
                }
                yield return new WaitForSeconds(0.1f);
                if (time >= 5)
                {
                    break;
                }
            }
            if (time < 5)
            {
                弹弓.SetBird(mybird);
                yield return new WaitForSeconds(0);
            }
            else
            {
                print("运行结束画面");
            }
        }
    }
    public void 跟随(GameObject bird)
    {
        StartCoroutine(相机跟随(bird));
    }
    /// <summary>
    /// Stores the highest block y in hight, floored at 0: if every block sits below y = 0, hight
    /// stays 0.
    /// </summary>
    public void GetMaxHeight()
    {
        hight = 0;
        foreach(GameObject 建筑 in 建筑集)
        {
            if (hight < 建筑.transform.position.y)
            {
                hight = 建筑.transform.position.y;
            }
        }
    }
    /// <summary>
    /// Follows a launched bird each physics step. It starts 上膛 so the next bird is readied during
    /// flight. GetBird skips shot birds, and 上膛 skips 正在发射的鸟.
    /// </summary>
    IEnumerator 相机跟随(GameObject bird)
    {
        StartCoroutine(上膛());
        float time = 0;
        bool outofdistance = false;
        movecamera = false;
        while (bird!=null)//如果跟随的目标存在时
        {
            if ((bird.transform.position.x - 相机.transform.position.x >= 0)//并且如果鸟离相机中心的距离大于0 
                && 相机.transform.position.x < EnemyCenter.transform.position.x
                && 相机.GetComponent<Camera>().orthographicSize < ForwardBackSize[1])
            {
                    // Moves the camera along x by 0.02 times the bird's x velocity per step, only
                    // while the bird is level with or ahead of the camera and the camera is short
                    // of EnemyCenter.
                    相机.transform.Translate(bird.GetComponent<Rigidbody2D>().velocity.x * 0.01f * 2, 0, 0);        //那么相机跟着位致
            }
            if(bird.transform.position.y - 相机.transform.position.y > 2)
            {
                // Inside this branch the gap already exceeds 2, so temp is always 1.3% of it. A
                // gap of 5 gives 0.065 added to both zoom and camera height each step, while the
                // size stays between 3 and 9.
                float temp = (bird.transform.position.y - 相机.transform.position.y > 1) ? ((bird.transform.position.y - 相机.transform.position.y) *1.3f*0.01f) : 0.01f;
                if(相机.GetComponent<Camera>().orthographicSize <9 && 相机.GetComponent<Camera>().orthographicSize > 3)
                {
                   
                    相机.GetComponent<Camera>().orthographicSize += temp;
                    相机.transform.position = new Vector3(相机.transform.position.x, 相机.transform.position.y + temp, 相机.transform.position.z);
                }
            }
            
            if (bird.transform.position.x - EnemyCenter.transform.position.x > 6)  //如果小鸟超出敌方就跳出
            {
                outofdistance = true;
                break;
            }
            //如果鸟距离弹弓一定距离后且速度低
            if (Vector2.Distance(bird.transform.position, 弹弓.transform.GetChild(1).position) > 1.5f
                && Mathf.Abs(bird.GetComponent<Rigidbody2D>().velocity.x) < 0.03f
                && Mathf.Abs(bird.GetComponent<Rigidbody2D>().velocity.y) < 0.03f)
            {
                // Rest time accumulates only while the bird is over 1.5 units from the slingshot's
                // second child and nearly still. It is never reset, so 2 s total ends the follow
                // even if the bird moved in between.
                time += Time.fixedDeltaTime;

            }
            if (time >= 2 || movecamera)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }
        // A bird that flew out of range gives the structures 4 extra seconds before the settle
        // checks.
        if(outofdistance)
        {
            yield return new WaitForSeconds(4);
        }
        // Waits until no building reports a nonzero velocity, then does the same for surviving
        // pigs, rechecking every 0.01 s.
        bool buildspeed = false;
        while (!buildspeed)
        {
            buildspeed = true;
            foreach (GameObject d in 建筑集)
            {
                if (d.GetComponent<Rigidbody2D>().velocity != Vector2.zero)
                {
                    buildspeed = false;
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        bool pigspeed = false;
        while (!pigspeed)
        {
            pigspeed = true;
            foreach (GameObject d in 全猪集)
            {
                if(d!=null)
                {
                    if (d.GetComponent<Rigidbody2D>().velocity != Vector2.zero)
                    {
                        pigspeed = false;
                    }
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        // A follow ended by movecamera does not start 回来.
        if(!movecamera)
        StartCoroutine(回来(1));//那么就回来
    }
    /// <summary>
    /// Returns the unshot bird closest to the slingshot. On a tie the earlier list entry is kept.
    /// It clears canjump and jumpstart on that bird so it stops hopping, and returns null when no
    /// unshot bird remains.
    /// </summary>
    public GameObject GetBird()
    {
        GameObject realtarget = null;
        foreach (GameObject i in 飞鸟集)//遍历飞鸟集
        {
            if (i.gameObject != null && !i.GetComponent<Drag>().isshoot)//如果飞鸟集中没有发射的鸟
            {
                if (realtarget == null)//没有目标时设置目标
                {
                    realtarget = i.gameObject;
                }
                else if (Vector2.Distance(i.transform.position, 弹弓.transform.position) < Vector2.Distance(realtarget.transform.position, 弹弓.transform.position))
                {
                    realtarget = i;//条换目标
                }
            }
        }
        if (realtarget != null)
        {
            realtarget.GetComponent<Drag>().canjump = false;
            realtarget.GetComponent<Drag>().jumpstart = false;
        }
        return realtarget;
    }
    /// <summary>
    /// True while a bird sits in 弹弓 or one is in flight.
    /// </summary>
    public bool judgebird()
    {
        if (弹弓.Bird == null && 正在发射的鸟 == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Retires the bird in flight from 飞鸟集 and clears both slots so the next 上膛 can load.
    /// </summary>
    public void ExchangeBird()
    {
        飞鸟集.Remove(正在发射的鸟);
        弹弓.Bird = null;
        正在发射的鸟 = null;
        isblank = true;
    }

    public void LoadNextLevel()
    {
        // Started by string name, so renaming JumptoNextLevel makes this start nothing without a
        // compile error.
        StartCoroutine("JumptoNextLevel");
    }
    IEnumerator JumptoNextLevel()
    {
        Scene temp = SceneManager.GetActiveScene();  //获取当前场景
        string[] split = temp.name.Split('-');
        print(split.Length + ":" + split[0]);
        print(name);
        yield return new WaitForSeconds(4);
    }
	// Update is called once per frame
	void Update () {
        // Wraps the background: any sky layer whose local x falls below -30 jumps to 22, giving an
        // endless scroll.
        foreach(Transform q in skylist)
        {
            if(q.localPosition.x < -30)
            {
                q.localPosition = new Vector3(22, q.localPosition.y, q.localPosition.z);
            }
        }
	}
}
