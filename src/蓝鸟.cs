/*
 * Runs this bird's idle hops, its ground bounce cycle and its single in-flight ability, all
 * coordinated through flags on its Drag component. 跳跃 loops until the bird is shot, hopping
 * whenever Drag allows it. The first Ground landing starts 弹跳, which every second grants a new hop
 * or clears the hop flags. After launch, a left click while Drag allows abilities runs 能力开始 once:
 * it slows the bird to a halt, waits, freezes it, then fires pairs of fading copies in opposite,
 * rotating directions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class 蓝鸟 : MonoBehaviour
{
    public Coroutine tiao;
    /// <summary>
    /// jiao makes the flight sound play once, and use makes the ability run once.
    /// </summary>
    public bool jiao;
    public bool use;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("跳跃");
    }

    void Update()
    {
        if (GetComponent<Drag>().isshoot&&!jiao)
        {
            GetComponent<Drag>().游戏控制中心.PlaySound("红鸟飞");
            jiao = true;
        }
        if (Input.GetMouseButtonDown(0)&&!use&& GetComponent<Drag>().isshoot&& GetComponent<Drag>().canuseability)
        {
            use = true;
            StartCoroutine(能力开始());
        }
    }

    IEnumerator 能力开始()
    {
        GetComponent<Drag>().abilitytime = true;
        transform.DOLocalRotate(new Vector3(0, 0, 360), 1,RotateMode.FastBeyond360);
        // speed is a local value the tween eases to zero over one second. The loop writes it into
        // the velocity every 0.01 s, with gravity and collision off, so the bird only decelerates.
        Vector2 speed = GetComponent<Rigidbody2D>().velocity;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<CircleCollider2D>().enabled = false;
        DOTween.To(
            () => speed,
            x => speed = x,
            Vector2.zero,
            1
            );
        while (speed != Vector2.zero)
        {
            GetComponent<Rigidbody2D>().velocity = speed;
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(2);
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        // time drops 0.1 per round from 60, so 600 rounds run, each about 0.1 s long, while angle
        // steps 15 degrees per round.
        float time = 60;
        float angle = 0;
        /////发射小鸟
        while (time > 0)
        {
            GameObject[] copybird = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {


                // Each copy clones this whole bird, so its Drag and 蓝鸟 are destroyed to keep it
                // from running this logic. It is also removed from 飞鸟集.
                copybird[i] = Instantiate(transform.gameObject);
                copybird[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

                GetComponent<Drag>().游戏控制中心.飞鸟集.Remove(copybird[i]);
                Destroy(copybird[i].GetComponent<Drag>());
                Destroy(copybird[i].GetComponent<蓝鸟>());
                copybird[i].transform.position = transform.position;
                // Clones inherit FreezeAll and zero gravity from this bird, so both are reset
                // here.
                copybird[i].GetComponent<Rigidbody2D>().gravityScale = 1;
            }

            // The two copies fly at speed 10 along direction and its opposite; at angle 90 that is
            // straight up and straight down.
            Vector2 direction = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)).normalized;
            copybird[0].GetComponent<Rigidbody2D>().velocity = direction * 10;
            copybird[0].GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            copybird[1].GetComponent<Rigidbody2D>().velocity = -direction * 10;
            copybird[1].GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            Destroy(copybird[0], 0.5f);
            Destroy(copybird[1], 0.5f);
            GetComponent<Drag>().游戏控制中心.AC.PlaySound("蓝鸟技能");
            yield return new WaitForSeconds(0.05f);
            // Clones inherit the collider disabled at the start of the ability, so it is turned on
            // 0.05 s after they spawn.
            copybird[0].GetComponent<CircleCollider2D>().enabled = true;
            copybird[1].GetComponent<CircleCollider2D>().enabled = true;
            time -= 0.1f;
            angle += 15;
            if (angle>360)
            {
                // angle takes 360 before passing it, so a direction pointing straight right
                // appears twice per turn.
                angle = 0;
            }
            yield return new WaitForSeconds(0.05f);
        }

        GetComponent<Drag>().abilitytime = false;
            }

    IEnumerator 鸟的轨迹(GameObject bird,float h)
    {
        float t = 0;
       
        Vector3 start = transform.position;
        Vector3 end = transform.position;
        // Start and end are both this bird's position, so bird is carried up toward the raised
        // control point and back, eased over one second.
        Vector3 center = transform.position + new Vector3(0, h, 0);
        DOTween.To(
           () => t,
            x => t = x,
            1,
           1
           ).SetEase(Ease.InOutQuint);
        while (t < 1)
        {
            bird.transform.position = MyTools.GetBezierPoint(t, start, center, end);
            yield return new WaitForSeconds(0.01f);
        }
       
    }


    IEnumerator 跳跃()
    {
        while (true)
        {
            if (GetComponent<Drag>().isshoot)
            {
                break;
            }

            if (GetComponent<Drag>().canjump && !GetComponent<Drag>().onclick && !GetComponent<Drag>().isshoot)
            {
                
                // Hops 0.2 or, with a spin, 0.3 upward with even odds, then clears velocity after
                // the 0.3 s move.
                if (GetComponent<Drag>().jumpstart)
                {
                    if (Random.Range(0, 2) == 1)
                    {
                        transform.DOMoveY(transform.position.y + 0.2f, 0.3f);
                    }
                    else
                    {
                        transform.DOMoveY(transform.position.y + 0.3f, 0.3f);

                        transform.DORotate(new Vector3(0, 0, 360), 0.4f, RotateMode.FastBeyond360);
                    }
                    
                      yield return new WaitForSeconds(0.3f);
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }



                // Cleared whether or not a hop ran, so each grant from 弹跳 gives at most one hop.
                GetComponent<Drag>().canjump = false;
                GetComponent<Drag>().jumping = false;
                GetComponent<Drag>().jumpover = false;
            }
            if (Random.Range(0, 2) == 1 && GetComponent<Drag>().jumpstart)
                GetComponent<Animator>().SetFloat("mouse", Random.Range(0f, 1f));
            else
                GetComponent<Animator>().SetFloat("mouse", 0f);
            // Integer Random.Range excludes 5, so waits are 2, 3 or 4 seconds.
            yield return new WaitForSeconds(Random.Range(2, 5));


        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground" && !GetComponent<Drag>().isshoot&&!GetComponent<Drag>().是否上膛)
        {

            

            // tiao holds the one bounce loop, so a later landing does not start a second.
            if (!GetComponent<Drag>().jumping && tiao == null)
            {

                
                    tiao = StartCoroutine("弹跳");
                
                
                

            }
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

    }



    /// <summary>
    /// Never ends. Each second it either grants a hop and stops all motion, or, once the bird is
    /// loaded or shot, clears the hop flags.
    /// </summary>
    IEnumerator 弹跳()
    {



        while (true)
        {
            // Re-set each round; 弹弓's loading coroutine waits while jumping is true and jumpover
            // is false.
            GetComponent<Drag>().jumping = true;
            yield return new WaitForSeconds(1f);
            if (!GetComponent<Drag>().isshoot&&!GetComponent<Drag>().是否上膛)
            {
                GetComponent<Drag>().jumpover = true;
                GetComponent<Drag>().canjump = true;
                GetComponent<Rigidbody2D>().angularVelocity = 0;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            else
            {
                GetComponent<Drag>().jumping = false;
                GetComponent<Drag>().canjump = false;
                GetComponent<Drag>().jumpover = true;
            }
        }
    }
}
