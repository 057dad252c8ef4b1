/*
 * An enemy that walks toward the nearest valid target, then leaps up and slams down on it. Three
 * coroutines share state: the search loop refreshes aim and direction every 0.1s, and the walk
 * loop steps along direction and starts the leap when close. isabiliy pauses both walking and the
 * leg swing while a leap runs. openattack marks the leap window for the foot colliders, and health
 * at zero or below destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
public class 大长脚怪物 : MonoBehaviour
{
    public Transform 左脚, 右脚;
    public bool isabiliy;
    public GameObject 难民, 鸟;
    public GameObject aim;
    public GameCenter 游戏控制中心;
    public GameObject 飞天特效;
    public GameObject 坐下的特效;
    public int direction;
    public bool openattack;
    public int health = 3000;
    public void gethurt(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            StartCoroutine(die());
        }
    }
    IEnumerator die()
    {
        Destroy(gameObject);
        yield return new WaitForSeconds(0);
    }
    private void Start()
    {
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        // The first two children must be the feet, since GetChild throws if there are fewer.
        左脚 = transform.GetChild(0);
        右脚 = transform.GetChild(1);
        StartCoroutine(脚的动画());
        StartCoroutine(移动());
        StartCoroutine(寻找目标());

    }
    IEnumerator 开始能力()
    {
        // The current position is the fallback landing spot if the target is gone after the rise.
        Vector2 end = new Vector2(transform.position.x, transform.position.y);
        openattack = true;
        游戏控制中心.PlaySound("飞天");
        // Rises to world y=10 in 0.4s. The 0.6s wait lets that tween finish before x snaps onto
        // the target.
        transform.DOMoveY(10, 0.4f);
        GameObject newtrayna = Instantiate(飞天特效);
        newtrayna.transform.position = this.transform.position;
        Destroy(newtrayna, 0.5f);

        yield return new WaitForSeconds(0.6f);
        if (aim != null)
        {
            end = aim.transform.position;
        }
        transform.position = new Vector2(end.x, transform.position.y);
        // Roof targets are landed on one unit higher than their position, while other targets are
        // landed on at their own y.
        if (aim != null && aim.name.Contains("房檐"))
        {
            transform.DOMoveY(end.y + 1, 0.2f);
        }
        else
        {
            transform.DOMoveY(end.y, 0.2f);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject newtrayna1 = Instantiate(飞天特效);
        newtrayna1.transform.position = this.transform.position;
        Destroy(newtrayna1, 0.5f);
        游戏控制中心.PlaySound("爆炸2");
        isabiliy = false;
        openattack = false;
    }
    IEnumerator 寻找目标()
    {
        while (true)
        {
            aim = findbird();
            if (aim != null)
            {
                // direction stays 0 until a target is first found, so the monster stands still.
                // When aim turns null, direction keeps its last value.
                direction = (aim.transform.position.x - transform.position.x) < 0 ? -1 : 1;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator 脚的动画()
    {
        int 方向 = -1;
        while (true)
        {

            if (!isabiliy)
            {
                // Both feet rotate to opposite angles: with 方向 at -1 they go to -90 and 90. The
                // sign then flips for the next swing.
                左脚.transform.DORotate(new Vector3(0, 0, 方向 * 90), 0.3f);
                右脚.transform.DORotate(new Vector3(0, 0, 方向 * (-90)), 0.3f);
                yield return new WaitForSeconds(0.3f);
                方向 *= (-1);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator 移动()
    {
        while (true)
        {
            if (!isabiliy)
            {
                this.transform.Translate(0.1f * direction, 0, 0);
                if (aim != null)
                {
                    if (Mathf.Abs(this.transform.position.x - aim.transform.position.x) < 1.5f)
                    {
                        // A target within 1.5 units horizontally triggers a leap. The 3s wait
                        // outlasts the 0.8s leap, so walking resumes only after isabiliy is
                        // cleared.
                        isabiliy = true;
                        StartCoroutine(开始能力());
                        yield return new WaitForSeconds(3f);
                    }
                }

            }
            yield return new WaitForSeconds(0.1f);
        }

    }

    /// <summary>
    /// Picks the candidate closest in x only. It first looks among flock birds that are neither god
    /// nor 是否上膛, and 难民营 and then 房檐 replace that choice only if strictly closer. Returns null when
    /// none exist.
    /// </summary>
    public GameObject findbird()
    {
        GameObject answer = null;
        foreach (GameObject i in 游戏控制中心.飞鸟集)
        {
            if (!i.GetComponent<Drag>().god && !i.GetComponent<Drag>().是否上膛)
            {
                if (answer != null)
                {
                    if (Mathf.Abs(i.transform.position.x - transform.position.x) < Mathf.Abs(answer.transform.position.x - transform.position.x))
                    {
                        answer = i;
                    }
                }
                else
                {
                    answer = i;
                }
            }
        }
        if (answer == null)
        {
            answer = GameObject.Find("难民营");
        }
        else
        {
            if (GameObject.Find("难民营") != null)
            {
                GameObject op = GameObject.Find("难民营");
                if (Mathf.Abs(op.transform.position.x - transform.position.x) < Mathf.Abs(answer.transform.position.x - transform.position.x))
                {
                    answer = op;
                }
            }

        }
        if (answer == null)
        {
            answer = GameObject.Find("房檐");
        }
        else
        {
            if (GameObject.Find("房檐") != null)
            {
                GameObject op = GameObject.Find("房檐");
                if (Mathf.Abs(op.transform.position.x - transform.position.x) < Mathf.Abs(answer.transform.position.x - transform.position.x))
                {
                    answer = op;
                }
            }

        }
        return answer;
    }
    private void OnCollisionEnter2D(Collision2D other)
    {

        // Contact with a bird tagged Player that is neither god nor 是否上膛 sets its stoptime to 10.
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<Drag>() && !other.gameObject.GetComponent<Drag>().god && !other.gameObject.GetComponent<Drag>().是否上膛)
        {
            other.gameObject.GetComponent<Drag>().stoptime = 10;
        }
    }
}
