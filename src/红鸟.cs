/*
 * Idle and launch behaviour of a waiting bird, driven by flags on its Drag. 跳跃 loops until the
 * bird is shot: when canjump holds and it isn't clicked, it may hop 0.2 units or spin-hop 0.3
 * units, then clears the jump flags and sets the Animator's mouse value. Landing on Ground starts
 * one 弹跳 loop, which re-arms canjump every second. FixedUpdate plays the flight sound once after
 * launch.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class 红鸟 : MonoBehaviour
{
    public bool jiao = false;
    public Coroutine tiao;
    private void Start()
    {
        StartCoroutine("跳跃");
    }
    private void FixedUpdate()
    {
        if (GetComponent<Drag>().isshoot)
        {
            if (!jiao)
            {
                GetComponent<Drag>().游戏控制中心.PlaySound("红鸟飞");
                jiao = true;
            }
        }
    }
    /// <summary>
    /// Arcs the bird up and back to its start over one second, with the control point h above.
    /// Because start and end match, the peak is h/2: with h = 2, t = 0.5 puts the bird 1 unit up.
    /// </summary>
    private IEnumerator 鸟的轨迹(GameObject bird,float h)
    {
        float t = 0;
        Vector3 start = transform.position;
        Vector3 end = transform.position;
        Vector3 center = transform.position + new Vector3(0,h);
        DOTween.To(() => t, (x) => t = x, 1, 1).SetEase (Ease.InOutQuint);
        while (t < 1)
        {
           
            bird.transform.position = MyTools.GetBezierPoint(t, start, center, end);
            yield return new WaitForSeconds(0.01f);
        }
    }
    private IEnumerator 跳跃()
    {
        while (true)
        {
            if (GetComponent<Drag>().isshoot)
            {
                break;
            }
            if (GetComponent<Drag>().canjump && GetComponent<Drag>().onclick == false && GetComponent<Drag>().isshoot == false)
            {
                if (GetComponent<Drag>().jumpstart)
                {
                    if (Random.Range(0, 2) == 1)
                    {
                        transform.DOMoveY(transform.position.y + 0.2f, 0.3f);
                    }
                    else
                    {

                        transform.DOMoveY(transform.position.y + 0.3f, 0.3f);
                        transform.DORotate(new Vector3(0, 0, 380f), 0.4f, RotateMode.FastBeyond360);
                    }
                    yield return new WaitForSeconds(0.3f);
                    // Clears any velocity the body picked up during the 0.3 s hop.
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                // These flags clear whether or not a hop happened, so 弹跳 must re-arm canjump
                // before the next hop.
                GetComponent<Drag>().canjump = false;
                GetComponent<Drag>().jumping = false;
                GetComponent<Drag>().jumpover = false;
            }
            if (Random.Range(0, 2) == 1 && GetComponent<Drag>().jumpstart)
            {
                GetComponent<Animator>().SetFloat("mouse", Random.Range(0f, 1f));
            }
            else
            {
                GetComponent<Animator>().SetFloat("mouse", 0);
            }

            // Integer Random.Range excludes 5, so the pause is 2, 3 or 4 whole seconds.
            yield return new WaitForSeconds(Random.Range(2, 5));
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            if (!GetComponent<Drag>().isshoot && !GetComponent<Drag>().是否上膛 && GetComponent<Drag>().jumping == false && tiao == null)
            {
              
                // tiao keeps a second 弹跳 loop from starting. Nothing here resets it, so one loop
                // runs for the bird's lifetime.
                tiao = StartCoroutine("弹跳");
            }
        }
    }
    private IEnumerator 弹跳()
    {
        while (true)
        {
            GetComponent<Drag>().jumping = true;
            yield return new WaitForSeconds(1f);
            if (!GetComponent<Drag>().isshoot && !GetComponent<Drag>().是否上膛)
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
