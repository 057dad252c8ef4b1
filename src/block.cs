/*
 * A destructible building piece that registers itself in GameCenter.建筑集 and shows states[nowstate]
 * as its sprite. On each collision, the other body's speed and its own speed are tested against
 * health/4, health/2 and health. Each threshold met advances nowstate and calls 坏了, so one hard
 * hit can advance up to six states. 坏了 sprays Fx debris. Once nowstate passes the last sprite, it
 * spawns boom, awards 500 points and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class block : MonoBehaviour {

    public List<Sprite> states;
    public int nowstate = 0;
    public int FxHorizontal = 1;
    public int FxVertical = 1;
    public float health = 2f;
    public GameObject fx;
    public GameObject boom;
    public GameCenter 游戏控制中心;
    public string boomsound = "水果piu";
    public int maxscore = 5000;
    public List<string> hitsounds;
	void Start ()
    {
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        游戏控制中心.建筑集.Add(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	    // nowstate can overshoot the last sprite. This clamps it back to the last index, but only
	    // after 坏了 has already seen the overshoot and had the chance to destroy the block.
	    if(states.Count >0 && nowstate < states.Count)
        {
            GetComponent<SpriteRenderer>().sprite = states[nowstate];
        }
        else if(states.Count > 0 && nowstate >= states.Count)
        {
            nowstate = states.Count-1;
        }
	}
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.GetComponent<Rigidbody2D>() != null)
        {
            float a = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.x);
            float b = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            // Example with health 2, giving thresholds 0.5, 1 and 2. An impact component of 0.6
            // advances one state, 1.2 advances two, and 2 or more advances three.
            if (a >= health /4 || b >= health/4)
            {
                nowstate++;
                坏了();
            }
            if (a >= health/2 || b >= health/2)
            {
                nowstate++;
                坏了();
            }
            if (a >= health || b >= health)
            {
                nowstate++;
                坏了();
            }
            // Blocks with health 40 or more lose 1 health per hit from a rigidbody, lowering all
            // three thresholds over time.
            if(health >= 40)
            {
                health--;
            }
        }
        
        // The block's own speed is tested too, so one that falls fast enough breaks even against a
        // body without a Rigidbody2D.
        float c = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x);
        float d = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y);
        if (c >= health /4 || d >= health/4)
        {
            nowstate++;
            坏了();
        }
        if (c >= health/2 || d >= health /2)
        {
            nowstate++;
            坏了();
        }
        if(c >= health || d >= health)
        {
            nowstate++;
            坏了();
        }
        // A random hit sound plays on every collision, including ones below all thresholds.
        游戏控制中心.PlaySound(hitsounds[Random.Range(0,hitsounds.Count)]);

    }
    public void 坏了()
    {
        Vector2 size = GetComponent<SpriteRenderer>().bounds.size;
        // Integer Random.Range excludes its upper bound, so with the default maxfxcount of 8, h is
        // 1 to 7 pieces.
        int h = Random.Range(1, fx.GetComponent<Fx>().maxfxcount);
        float s = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) ? Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) : Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y);
        if (fx != null)
        {
            for (int i = 0; i < h; i++)
            {
                // Debris scales with half the larger speed component, capped at Fx.size; a
                // speed of 4 gives scale 2 unless the cap is lower.
                float tempsize = s/2;
                GameObject Myfx = Instantiate(fx);
                if(tempsize > Myfx.GetComponent<Fx>().size)
                {
                    tempsize = Myfx.GetComponent<Fx>().size;
                }
                Myfx.transform.localScale = new Vector3(tempsize, tempsize);
                // Each piece appears at a random point inside the sprite's bounds.
                Myfx.transform.position = new Vector3(transform.position.x - size.x / 2 + Random.Range(0, size.x), transform.position.y - size.y / 2 + Random.Range(0, size.y), 0);
                if (Myfx.GetComponent<Collider2D>())
                {
                    // Debris ignores this block's collider, so pieces spawned inside it are not
                    // pushed out by overlap.
                    Physics2D.IgnoreCollision(transform.GetComponent<Collider2D>(), Myfx.GetComponent<Collider2D>(), true);
                }
            }
        }
        if (nowstate >= states.Count && 游戏控制中心.建筑集.Contains(this.gameObject))
        {
            for (int i = 0; i < h; i++)
            {
                // The final burst uses a random scale of 0.5 to 1, still capped at Fx.size,
                // instead of the speed-based scale.
                float tempsize = Random.Range(0.5f,1f);
                GameObject Myfx = Instantiate(fx);
                if (tempsize > Myfx.GetComponent<Fx>().size)
                {
                    tempsize = Myfx.GetComponent<Fx>().size;
                }
                Myfx.transform.localScale = new Vector3(tempsize, tempsize,tempsize);
                Myfx.transform.position = new Vector3(transform.position.x - size.x / 2 + Random.Range(0, size.x), transform.position.y - size.y / 2 + Random.Range(0, size.y), 0);
                if (Myfx.GetComponent<Collider2D>())
                {
                    Physics2D.IgnoreCollision(transform.GetComponent<Collider2D>(), Myfx.GetComponent<Collider2D>(), true);
                }
            }
            // Removed from 建筑集 before the destroy, so the camera's settle loop never reads a
            // destroyed block and a later call in the same frame does not explode it again.
            游戏控制中心.建筑集.Remove(this.gameObject);
            GameObject Myboom = Instantiate(boom);
            Myboom.transform.position = transform.position;
            游戏控制中心.展示分数(transform.position, 500, 1, 1);
            游戏控制中心.PlaySound(boomsound);
            // If the boom prefab carries the boom component, its one-second loop pushes once on
            // Start before this 0.3 s destroy.
            Destroy(Myboom, 0.3f);
            Destroy(this.gameObject);
           
        }
    }


}
