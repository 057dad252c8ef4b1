/*
 * Shared health and faces for pigs: collisions turn the larger axis speed of the hitter and of the
 * pig itself into damage, gethurt picks a face set from 所有状态 by 血线, and a coroutine cycles that
 * set's faces. At zero health, die frees egg children, spawns 死特效, scores 分数 and drops the pig
 * from 全猪集.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 猪的基础 : MonoBehaviour
{
    [System.Serializable]
    public struct 状态
    {
        public int 血线;
        public Sprite 普通状态;
        public Sprite 笑;
        public Sprite 眨眼;
    }
    
	public GameObject 死特效;
	public float health ;
	public List<状态> 所有状态;
	public 状态 nowstate;
	public int 分数 = 1000;
	public GameCenter 游戏控制中心;

	/// <summary>
	/// Looked up in Awake so it is ready before any Start, since 弹弓猪仔 and 真猪 use it in theirs.
	/// </summary>
	void Awake()
	{
		游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
	}

    void Start()
    {
		游戏控制中心.全猪集.Add(gameObject);
        nowstate = 所有状态[0];
		StartCoroutine(出状态());
    }

    public void gethurt(float damage)
    {
        // A pig at zero health has died already; a later hurt does not kill it again.
        if(health <= 0)
            return;
        health -= damage;
        // The last entry whose 血线 is at or above health wins: with 血线 100, 50, 0 in that order, a
        // pig at 40 takes the 50 set.
        foreach(状态 i in 所有状态)
        {
        	if(health <= i.血线)
        	{
        		nowstate = i;
        	}
        }
		if(health <= 0)
			die();
    }


	public void die()
	{
		// Walks backward because unparenting shrinks the child list; freed eggs survive the
		// Destroy below.
		for(int i=transform.childCount-1;i>=0;i--)
    	{
    		if(transform.GetChild(i).name.Contains("蛋"))
    		{
    			transform.GetChild(i).GetComponent<蛋>().owner = null;
    			transform.GetChild(i).parent = null;
    		}
    	}
    	GameObject sj = Instantiate(死特效);
    	sj.transform.position = transform.position;
    	Destroy(sj,0.1f);
		游戏控制中心.全猪集.Remove(gameObject);
		游戏控制中心.展示分数(transform.position,分数,1,1);
		Destroy(gameObject);
	}

	IEnumerator 出状态()
	{
	    while(true)
	    {
	    	int 出什么 = Random.Range(0,5);
	    	if(出什么 == 1)
				GetComponent<SpriteRenderer>().sprite = nowstate.笑;
	    	else if(出什么 == 4)
	    	{
				GetComponent<SpriteRenderer>().sprite = nowstate.眨眼;
				yield return new WaitForSeconds(Random.Range(0.05f, 0.3f));
				GetComponent<SpriteRenderer>().sprite = nowstate.普通状态;
	    	}
	    	else
				GetComponent<SpriteRenderer>().sprite = nowstate.普通状态;
    		yield return new WaitForSeconds(0.5f);
	        foreach(状态 i in 所有状态)
	        {
	        	if(health <= i.血线)
	        	{
	        		nowstate = i;
	        	}
	        }
	    }
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.GetComponent<Rigidbody2D>() != null
            && !other.gameObject.name.Contains(gameObject.name))
          {
          	float a = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.x);
          	float b = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
          	float 伤害 = a > b ? a : b;
          	gethurt(伤害);
          }
		// The pig's own speed hurts it on every contact, walls included; after a lethal first
		// call, this one hits the early return.
		float 速度x = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x);
		float 速度y = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y);
		float 速度 = 速度x > 速度y ? 速度x : 速度y;
		gethurt(速度);
	}
}
