/*
 * Gives this bird the same idle hop cycle as the 黄鸟 type. 跳跃 hops with force 100 and spin 960 when
 * granted. A Ground landing before launch or loading starts 弹跳, which grants the next hop a second
 * later. After launch, the first left click spawns the boom prefab at the bird's position, and
 * isboom ignores every later click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 黑鸟 : MonoBehaviour
{
    public bool canjump;
    public bool jumping;
    public bool jumpover;
    public GameObject boom;
    public bool isboom;
    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine("跳跃");
    }

    IEnumerator 跳跃()
    {
        while (true)
        {
            if (canjump && !GetComponent<Drag>().onclick && GetComponent<Drag>().jumpstart)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100));
                GetComponent<Rigidbody2D>().angularVelocity = 960;
                canjump = false;
                jumping = false;
                jumpover = false;
            }
            if (GetComponent<Drag>().isshoot)
            {
                break;
            }
            yield return new WaitForSeconds(Random.Range(1, 4));
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground" && !GetComponent<Drag>().isshoot && !GetComponent<Drag>().是否上膛)
        {
            if (!jumping)
            {
                // jumping stays true until the next hop clears it, so further landings meanwhile
                // do not start another timer.
                StartCoroutine("弹跳");
                jumping = true;
            }
            if (jumpover)
            {
                GetComponent<Rigidbody2D>().angularVelocity = 0;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            GetComponent<Rigidbody2D>().angularVelocity = 0;
            // Each landing clears spin and sideways motion so the bird does not roll or slide;
            // with jumpover set, the vertical speed is already zero too.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
        }
    }



    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && GetComponent<Drag>().isshoot&&!isboom)
        {
            Boom();
            isboom = true;
        }
    }

    IEnumerator 弹跳()
    {
        yield return new WaitForSeconds(1f);

        jumpover = true;
        canjump = true;


    }

    void Boom()
    {
        GameObject g=Instantiate(boom);
        g.transform.position = transform.position;

    }
}
