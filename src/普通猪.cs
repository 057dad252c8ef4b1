/*
 * A pig whose look worsens with impact speed: each hit raises nowstate by up to three, and Update
 * shows that entry of states. Once nowstate reaches health, a non-pig hit destroys it, scores
 * 5000, and asks 游戏控制中心 for the next level when 全猪集 empties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 普通猪 : MonoBehaviour
{
    public List<Sprite> states;
    public int nowstate;
    public GameObject fx;
    public GameObject boom;
    public int FxHorizontal = 1;
    public int FxVertical = 1;
    public float health = 1f;
	public GameCenter 游戏控制中心;
	public List<string> 猪哼哼;
	public string 死了的声音;
	public bool die;

	IEnumerator 猪叫()
	{
		while(!die)
		{
			游戏控制中心.PlaySound(猪哼哼[Random.Range(0,猪哼哼.Count)]);
			yield return new WaitForSeconds(Random.Range(10,20));
		}
	}

	IEnumerator 表情控制()
	{
		while(true)
		{
			if(GetComponent<Animator>())
			{
				// Integer Range(0,4) yields 0 to 3, so each second has 1-in-4 odds of a blink.
				if(Random.Range(0,4) == 1)
				{
					GetComponent<Animator>().SetBool("blink",true);
				}
				else
				{
					GetComponent<Animator>().SetBool("blink",false);
				}
			}
			yield return new WaitForSeconds(1f);
		}

	}

    void Start()
    {
		游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
		游戏控制中心.全猪集.Add(gameObject);
		StartCoroutine(表情控制());
    }

    void Update()
    {
    	if(states.Count > 0 && nowstate < states.Count)
			GetComponent<SpriteRenderer>().sprite = states[nowstate];
    
    }


    void OnCollisionEnter2D(Collision2D other)
    {
		// Each threshold met adds one: with health 1 and a hitter moving 0.6 on one axis, the 0.25
		// and 0.5 thresholds pass and nowstate rises by 2.
		if(other.gameObject.GetComponent<Rigidbody2D>() != null
            && other.gameObject.name != gameObject.name)
		{ 
		    float a = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.x);
		    float b = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
		    if(a >= health / 4 || b >= health / 4)
		        nowstate += 1;
		    if(a >= health / 2 || b >= health / 2)
		        nowstate += 1;
		    if(a >= health || b >= health)
		        nowstate += 1;
		}
		坏了(other.gameObject);
    }
    
	    void 坏了(GameObject enemy)
	    {
		    // The int overload excludes its upper bound, so i is always 1 and exactly one fx
		    // spawns.
		    int i = Random.Range(1,2);
		    if(fx != null)
		    {
		        for(int a=0;a<i;a++)
		        {
		            GameObject c = Instantiate(fx);
		            c.transform.position = new Vector2(transform.position.x
		                + Random.Range(-1f,1f) * FxHorizontal,transform.position.y
		                + Random.Range(-1f,1f) * FxVertical);
		        }
		    }
		    // Pig hits still raise nowstate above, but only a non-pig enemy can finish it.
		    if(nowstate >= health && !die && !enemy.name.Contains("猪")
		    						&& !enemy.name.Contains("pig"))
		    {
		        GameObject a = Instantiate(boom);
		        a.transform.position = transform.position;
				游戏控制中心.展示分数(transform.position,5000,1f,1f);
				游戏控制中心.全猪集.Remove(gameObject);
				if(游戏控制中心.全猪集.Count == 0)
					游戏控制中心.LoadNextLevel();
				if(!die)
				{
					游戏控制中心.PlaySound(死了的声音);
					die = true;
				}
				// Child index 1 is treated as the egg: it is freed from its owner and constraints
				// and detached, so it outlives the Destroy below.
				if(transform.childCount > 1)
				{
					transform.GetChild(1).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
					transform.GetChild(1).GetComponent<蛋>().owner = null;
					transform.DetachChildren();
				}
		        Destroy(a,0.3f);
				Destroy(gameObject);
		    }

	}
}
