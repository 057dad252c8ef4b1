/*
 * Runs a player-controlled fighter: the horizontal axis moves it, S crouches, A flips the sprite,
 * and J kicks. isabiliy works as a busy flag that blocks movement, the walk cycle and a new crouch
 * until a coroutine or key release clears it. Hits from objects whose names contain 炮弹 or 长脚大怪
 * knock it back and cost 100 health, and it is destroyed at zero. On start it registers as
 * GameCenter's 白斩鸡, and openattack tells the child 脚 components when a kick may deal damage.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class 白鸟 : MonoBehaviour
{
    public Transform 左脚;
    public Transform 右脚;
    public Transform 左手;
    public Transform 右手;
    public float speed = 0;
    public bool isabiliy = false;
    public  Sprite[] 脚;
    public GameCenter 游戏控制中心;
    /// <summary>
    /// At 100 damage per hit, 3000 lasts 30 hits.
    /// </summary>
    public int health = 3000;
    public Sprite[] 表情管理;
    public bool iscontrol = true;
    public bool openattack = false;

    public void gethurt(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            isabiliy = true;
            StartCoroutine(die());
        }
    }
    IEnumerator die()
    {
        Destroy(gameObject);
        yield return new WaitForSeconds(0);
    }
    void Start()
    {
        transform.DOMoveY(0.58f, 1);
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        游戏控制中心.白斩鸡 = gameObject;
        开始行动();
        
        
    }

    void 开始行动()
    {
        // The first four children must be left foot, right foot, left hand and right hand, in that
        // order.
        左脚 = transform.GetChild(0);
        右脚 = transform.GetChild(1);
        左手 = transform.GetChild(2);
        右手 = transform.GetChild(3);
        StartCoroutine(四肢的动画());
    }

    /// <summary>
    /// Every 0.3 s while moving, 方向 flips between -1 and 1: the feet swing to ±30° in opposite
    /// directions, and both hands go to 50° or 112°.
    /// </summary>
    IEnumerator 四肢的动画()
    {
        int 方向 = -1;
        while (true)
        {
            if (speed != 0&&!isabiliy)
            {
                左脚.transform.DORotate(new Vector3(0, 0, 方向*30), 0.3f);
                右脚.transform.DORotate(new Vector3(0, 0, 方向*-30), 0.3f);
                if (方向==-1)
                {
                    左手.transform.DORotate(new Vector3(0, 0, 50), 0.3f);
                    右手.transform.DORotate(new Vector3(0, 0, 50), 0.3f);
                }
                else
                {
                    左手.transform.DORotate(new Vector3(0, 0, 112), 0.3f);
                    右手.transform.DORotate(new Vector3(0, 0, 112), 0.3f);
                }
                方向 *= -1;

            }

            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Control is off for 0.2 s while the body slides 2 units left; health is reduced only after
    /// the slide, and isabiliy is cleared first, so a fatal hit sets it again.
    /// </summary>
    IEnumerator 受伤()
    {
        iscontrol = false;
        GetComponent<SpriteRenderer>().sprite = 表情管理[2];
        transform.DOMoveX((transform.position.x - 2), 0.2f);
        yield return new WaitForSeconds(0.2f);
        isabiliy = false;
        GetComponent<SpriteRenderer>().sprite = 表情管理[0];
        gethurt(100);
        iscontrol = true;
    }
    void 蹲下()
    {
        左脚.GetComponent<SpriteRenderer>().sprite = 脚[1];
        右脚.GetComponent<SpriteRenderer>().sprite = 脚[1];
        左脚.transform.DORotate(new Vector3(0, 0, -83.016f), 0.3f);
        右脚.transform.DORotate(new Vector3(0, 0, -51.577f), 0.3f);
        左手.transform.DORotate(new Vector3(0, 0, 72.011f), 0.3f);
        右手.transform.DORotate(new Vector3(0, 0, 72.011f), 0.3f);
        // A crouch moves the body to y -1.21, a stand to 0.83, and Start tweens it to 0.58.
        transform.position = new Vector3(transform.position.x, -1.21f, transform.position.z);
    }

    void 起立()
    {
        左脚.GetComponent<SpriteRenderer>().sprite = 脚[0];
        右脚.GetComponent<SpriteRenderer>().sprite = 脚[0];
        左脚.transform.DORotate(new Vector3(0, 0, -10.26f), 0.3f);
        右脚.transform.DORotate(new Vector3(0, 0, 4.421f), 0.3f);
        transform.position = new Vector3(transform.position.x, 0.83f, transform.position.z);
    }

    /// <summary>
    /// openattack is true for about 0.8 s: the right foot swings for 0.5 s, snaps to 74.1° for 0.3
    /// s, then tweens back to 4.421°.
    /// </summary>
    IEnumerator 攻击()
    {
        openattack = true;
        右脚.transform.rotation=Quaternion.Euler(new Vector3(0,0,-90.3f));
        右脚.GetComponent<SpriteRenderer>().sprite = 脚[1];
        左脚.transform.DORotate(new Vector3(0, 0, -10.26f), 0.3f);
        右脚.transform.DORotate(new Vector3(0, 0, -20.42f), 0.3f);
        yield return new WaitForSeconds(0.5f);
        GetComponent<SpriteRenderer>().sprite = 表情管理[1];
        右脚.GetComponent<SpriteRenderer>().sprite = 脚[0];
        右脚.transform.rotation=Quaternion.Euler(new Vector3(0,0,74.1f));
        
        yield return new WaitForSeconds(0.3f);
        右脚.transform.DORotate(new Vector3(0, 0, 4.421f), 0.1f);
        GetComponent<SpriteRenderer>().sprite = 表情管理[0];
        isabiliy = false;
        openattack = false;
    }

    
    void Update()
    {
        if (iscontrol&&!isabiliy)
        {
            // The axis is scaled by 5 per second, so the character moves at most 5 units each
            // second.
            speed =  Input.GetAxis("Horizontal")/20* Time.deltaTime*100;
            transform.Translate(speed,0,0);
        }

        // The key is polled every frame, but the guard makes 蹲下 run once per press; release always
        // runs 起立 and clears isabiliy.
        if (Input.GetKey(KeyCode.S)&&!isabiliy)
        {
            isabiliy = true;
            蹲下();
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            起立();
            isabiliy = false;
        }

        if (Input.GetKey(KeyCode.A))
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            GetComponent<SpriteRenderer>().flipX = false;
        }

        // isabiliy is set first so movement stops during the kick.
        if (Input.GetKeyDown(KeyCode.J))
        {
            isabiliy = true;
            StartCoroutine(攻击());
        }

    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.name.Contains("炮弹")||other.gameObject.name.Contains("长脚大怪"))
        {
            isabiliy = true;
            StartCoroutine(受伤());
        }
    }
}
