/*
 * Runs one slingshot bird from aiming to removal. While the player holds the mouse on it, Update
 * maps the pointer onto a circle around 放鸟点, places the bird and a pad object (垫垫) along that
 * angle, and passes the pad position to the slingshot's band anchor. On release, a short pull
 * tweens the bird back, and a longer one runs 发射, which frees the rigidbody, sets its velocity
 * from the pad offset, destroys the pad and starts the 放屁 trail. The bird adds itself to
 * GameCenter's 飞鸟集 in 初始化 and leaves it on launch, on Remove or on timeout. After launch,
 * collisions stop the trail and spawn effects, and FixedUpdate removes a bird that has stayed
 * still long enough.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Drag : MonoBehaviour
{
    /// <summary>
    /// Set only by OnMouseDown when GameCenter allows control, and cleared by any left-button
    /// release; the bird follows the pointer only while it is true.
    /// </summary>
    public bool onclick = false;
    public bool isshoot = false;
    public bool canjump = false;
    public bool jumping = false;
    public bool jumpover = false;
    public List<GameObject> 羽毛特效;
    public GameObject 屁;
    public GameObject 烟雾;
    public GameObject 垫;
    public bool 是否放屁 = false;
    public GameObject 放鸟点;
    public float 角度;
    public float R;
    public int FxVertical = 1;
    public int FxHorizontal = 1;
    public float 射出速度 = 7f;
    public float distance;
    public Vector2 targetDir;
    /// <summary>
    /// Found by name or instantiated once, then shared with the 弹弓 component; 发射 reads its position
    /// before destroying it.
    /// </summary>
    private GameObject 垫垫;
    public GameObject 弹弓;
    public GameCenter 游戏控制中心;
    public bool 是否上膛 = false;
    /// <summary>
    /// Grows by 0.01 on each physics step in which the launched bird is nearly still, and nothing
    /// here resets it, so still spells add up; 3 means 300 such steps.
    /// </summary>
    public float stoptime = 0;
    public bool die = false;
    public bool jumpstart = false;
    public bool canuseability = true;
    public Vector2 当前鸟的速度;
    public string 死了的声音;
    public List<string> 碰撞的声音;
    /// <summary>
    /// These make the collision sound and the death sound play at most once per bird.
    /// </summary>
    bool soundp = false;
    bool soundd = false;

    public bool abilitytime=false;
    public bool god=false;
    void Start()
    {
        初始化();
    }

    public void 初始化()
    {
        弹弓 = GameObject.Find("弹弓");
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        // Also replaces GameCenter's trail list with a new empty one.
        游戏控制中心.飞鸟集.Add(gameObject);
        游戏控制中心.屁屁轨迹 = new List<GameObject>();
    }

    public void Remove()
    {
        游戏控制中心.飞鸟集.Remove(gameObject);
    }

    void OnMouseDown()
    {
        if (游戏控制中心.cancontrol)
        {
            onclick = true;
            游戏控制中心.ispressbird = true;
            游戏控制中心.PlaySound("拉弹弓");
        }
    }

    void OnMouseDrag()
    {
        
    }


    void Update()
    {
        // The release is read here rather than in a mouse-up callback, so letting go away from the
        // bird's collider still ends the drag.
        if (Input.GetMouseButtonUp(0))
        {
            游戏控制中心.ispressbird = false;
            onclick = false;
            // Only the bird GameCenter has loaded may fire, and only while prepare is set;
            // distance still holds the value from the previous frame.
            if (!die&&!isshoot&&游戏控制中心.正在发射的鸟==gameObject&&游戏控制中心.prepare)
            {
                // A bird 0.3 units from the launch point tweens back over 0.3 s; at 0.5 units it
                // fires.
                if (distance < 0.4f)
                {
                    transform.DOMove(放鸟点.transform.position, 0.3f);
                }
                else
                {
                    StartCoroutine(发射());
                }
            }
        }

        Vector2 temppos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        if (放鸟点 != null&&游戏控制中心.cancontrol)
        {
            distance = Vector2.Distance(放鸟点.transform.position, transform.position);
            
            // By default the radius and direction come from the bird's own offset; while dragging
            // they are replaced by the pointer's offset.
            R = Vector2.Distance(transform.position, 放鸟点.transform.position);
            targetDir = 放鸟点.transform.position - transform.position;
            

            if (onclick)
            {
                // This points from the pointer toward the launch point, the way the bird will fly.
                targetDir = (Vector2)放鸟点.transform.position - temppos;
                R = Vector2.Distance(temppos, 放鸟点.transform.position);
            }
            targetDir = targetDir.normalized;
            


            // The pull radius is capped at 1 world unit.
            if (R > 1)
            {
                R = 1;
            }

            // 角度 is the direction from the launch point to the pull position, in degrees 0–360: if
            // targetDir is at 30°, the pointer lies at 210°; if targetDir is at -30°, it is
            // negated to 150° and the pointer lies at 150°.
            if (targetDir.y < 0)
            {
                targetDir = targetDir * -1;
                角度 = Vector2.Angle(Vector2.right, targetDir);
            }
            else
            {
                角度 = Vector2.Angle(Vector2.right, targetDir) + 180;
            }

            if (垫垫 == null)
            {
                垫垫 = GameObject.Find("垫垫");
                if (垫垫 == null)
                {
                    垫垫 = Instantiate(垫);
                    垫垫.name = "垫垫";
                    垫垫.transform.position = transform.position;
                    弹弓.GetComponent<弹弓>().垫垫 = 垫垫;
                }
            }

            // Near straight down the pull is shortened: minR = |270-角度|*0.03+0.4, so it is 0.4 at
            // 270°, 0.55 at 265°, and nearly 0.7 near the ends of the range.
            if (角度 > 260 && 角度 < 280)
            {
                float minR = Mathf.Abs(270 - 角度) * 0.3f / 10 + 0.4f;
                if (R > minR)
                {
                    R = minR;
                }
            }
            
            
            

            // A lies 0.1 inside the radius and holds the bird, while C lies 0.1 outside and holds
            // the pad, so the pad is always 0.2 farther out.
            float Ax = 放鸟点.transform.position.x + Mathf.Cos(角度 * Mathf.Deg2Rad) * (R - 0.1f);
            float Ay = 放鸟点.transform.position.y + Mathf.Sin(角度 * Mathf.Deg2Rad) * (R - 0.1f);
            float Cx = 放鸟点.transform.position.x + Mathf.Cos(角度 * Mathf.Deg2Rad) * (R + 0.1f);
            float Cy = 放鸟点.transform.position.y + Mathf.Sin(角度 * Mathf.Deg2Rad) * (R + 0.1f);

            
            // Only the bird waits for a drag; the pad and the band anchor are updated every frame.
            if (onclick)
            {
                transform.position = new Vector2(Ax, Ay);
            }

            垫垫.transform.position = new Vector3(Cx, Cy, -0.05f);
            垫垫.transform.rotation = Quaternion.Euler(0, 0, 角度);
            弹弓.GetComponent<弹弓>().皮筋连接点 = 垫垫.transform.position;
        }
    }

    /// <summary>
    /// Direction and strength come from the pad before it is destroyed; strength is at most R+0.1 =
    /// 1.1, so with the default 射出速度 of 7 the speed is at most 7.7.
    /// </summary>
    IEnumerator 发射()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        弹弓.GetComponent<弹弓>().Bird = null;
        游戏控制中心.飞鸟集.Remove(gameObject);
        游戏控制中心.isblank = true;
        isshoot = true;
        游戏控制中心.跟随(gameObject);
        游戏控制中心.prepare = false;
        GetComponent<Animator>().SetBool("fly", true);
        是否放屁 = true;
        canjump = false;
        GetComponent<Rigidbody2D>().mass = 5;
        GetComponent<Rigidbody2D>().angularDrag = 5;
        Vector2 射出方向 = 放鸟点.transform.position - 垫垫.transform.position;
        射出方向 = 射出方向.normalized;
        float 射出力度 = Vector2.Distance(放鸟点.transform.position, 垫垫.transform.position);
        // The bird jumps to the pad, and the velocity is applied only after the yield.
        transform.position = 垫垫.transform.position;
        yield return new WaitForSeconds(0);
        GetComponent<Rigidbody2D>().gravityScale = 0.4f;
        GetComponent<Rigidbody2D>().velocity = 射出方向 * 射出力度 * 射出速度;
        是否上膛 = false;
        // With 放鸟点 cleared, the aiming block in Update no longer runs for this bird.
        放鸟点 = null;
        Destroy(垫垫);
        StartCoroutine("放屁");
        // The band anchor springs back to the slingshot's circlecenter over 0.1 s.
        DOTween.To(() => 弹弓.GetComponent<弹弓>().皮筋连接点, x => 弹弓.GetComponent<弹弓>().皮筋连接点 = x, 弹弓.GetComponent<弹弓>().circlecenter, 0.1f);
    }
    

    /// <summary>
    /// Destroys any earlier trail puffs, then spawns one puff at the bird every 0.07 s, each scaled
    /// 0.05–0.1, until a collision clears 是否放屁.
    /// </summary>
    IEnumerator 放屁()
    {
        List<GameObject> 屁屁轨迹 = 游戏控制中心.屁屁轨迹;
        if (屁屁轨迹.Count > 0)
        {
            foreach (GameObject 屁fx in 屁屁轨迹)
            {
                Destroy(屁fx);
            }
            屁屁轨迹.Clear();
        }


        if (是否放屁)
        {
            do
            {
                GameObject 屁fx = Instantiate(屁);
                屁fx.transform.position = new Vector3(((transform.position.x)), (transform.position.y), -0.04f);
                float temp = Random.Range(0.05f, 0.1f);
                屁fx.transform.localScale=new Vector2(temp,temp);
                屁屁轨迹.Add(屁fx);
                yield return new WaitForSeconds(0.07f);
            } while (是否放屁);
        }
    }


    void FixedUpdate()
    {
        // Counts a step as stopped only when both speed components are at most 0.01.
        if (isshoot&&!die&& Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) <= 0.01f&& Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) <= 0.01f)
        {
            // This counts physics steps, not seconds, so the timeout depends on the fixed
            // timestep.
            stoptime += 0.01f;
        }

        // The die flag hands over to the next bird once and is then cleared.
        if (die)
        {
            游戏控制中心.ExchangeBird(); 
            die = false;
        }

        // While abilitytime is set, this bird is not removed on timeout and skips collision
        // effects.
        if (stoptime>=3&&  !abilitytime)
        {
            SpawnFx(6, 1f);
            if (!soundd)
            {
                游戏控制中心.PlaySound(死了的声音);
                soundd = true;
            }

            游戏控制中心.飞鸟集.Remove(gameObject);
            Destroy(gameObject);
            // The coroutine runs on GameCenter because coroutines on this destroyed object would
            // stop.
            游戏控制中心.StartCoroutine(游戏控制中心.回来(1));
        }

        // Records the velocity from the latest physics step.
        当前鸟的速度=GetComponent<Rigidbody2D>().velocity;
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (isshoot&&!abilitytime)
        {
            canuseability = false;
            if (!soundp)
            {
                // The integer Random.Range excludes its upper bound, so any index can be picked;
                // the list must not be empty.
                游戏控制中心.PlaySound(碰撞的声音[Random.Range(0, 碰撞的声音.Count)]);
                soundp = true;
            }
            GetComponent<Animator>().SetBool("hurt", true);
            是否放屁 = false;
            // Spawns 3 to 5 feathers.
            int fxint = Random.Range(3, 6);
            SpawnFx(fxint,1f);
        }
    }

    /// <summary>
    /// Shows a random score from 10 to 399, spawns fxcount feathers at the given scale and 2 or 3
    /// smoke puffs, each at a z between -0.06 and -0.04.
    /// </summary>
    void SpawnFx(int fxcount,float scale)
    {
        游戏控制中心.展示分数(transform.position,Random.Range(10,400),0.4f, 1f);
        for (int i = 0; i < fxcount; i++)
        {
            GameObject fx = Instantiate(羽毛特效[Random.Range(0, 羽毛特效.Count)]);
            fx.transform.localScale=new Vector3(scale,scale,scale);
            fx.transform.position = new Vector3(transform.position.x, transform.position.y,
                -0.04f + Random.Range(0f, -0.02f));
        }

        int 烟雾数量 = Random.Range(2, 4);
        for (int i = 0; i < 烟雾数量; i++)
        {
            GameObject 烟雾fx = Instantiate(烟雾);
            烟雾fx.transform.position = transform.position;
            烟雾fx.transform.position = new Vector3(transform.position.x, transform.position.y,
                -0.04f + Random.Range(0f, -0.02f));
        }
    }

    /// <summary>
    /// Shows a 10000 score 0.5 units to the left; only a bird not sitting in the slingshot hops up
    /// and spins once.
    /// </summary>
    public void win()
    {
        游戏控制中心.展示分数(new Vector3(transform.position.x-0.5f,transform.position.y,transform.position.z),10000,1.5f, 2);
        if (!是否上膛)
        {
            transform.DOMoveY(transform.position.y + 0.5f, 0.4f);
            transform.DORotate(new Vector3(0,0,360), 0.4f, RotateMode.FastBeyond360);
        }
    }
}
