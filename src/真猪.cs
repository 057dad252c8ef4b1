/*
 * Picks a target on start, then a coroutine moves the piglet along two curves from
 * MyTools.GetBezierPoint, into the pouch at 放猪点 and on to the target, with physics taking the last
 * stretch. While isshoot is false, FixedUpdate drags the slingshot's band point along. A missing
 * target, qualifying hits and a 5-second timeout each deal 100 damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spinning piglet flung from the enemy slingshot; same flight as 弹弓猪仔, but with
/// per-tick rotation and a hurt sound on camp hits.
/// </summary>
public class 真猪 : MonoBehaviour
{
    public GameObject 放猪点;
    public bool isshoot = true;
    public Vector3 目标 = Vector3.zero;

    void Start()
    {
        放猪点 = GameObject.Find("放猪点");
		// The first bird not loaded on a slingshot is the target; Vector3.zero stands for none,
		// including a bird exactly at the origin.
		if(GetComponent<猪的基础>().游戏控制中心.飞鸟集.Count > 0)
    	{
    		foreach(GameObject go in GetComponent<猪的基础>().游戏控制中心.飞鸟集)
    		{
    			if(!go.GetComponent<Drag>().是否上膛)
    			{
    				目标 = go.transform.position;
    				break;
    			}
    		}
    	}
    	if(目标 == Vector3.zero && GameObject.Find("难民营") != null)
    	{
			目标 = GameObject.Find("难民营").transform.position;
    	}
		else if(目标 == Vector3.zero && GameObject.Find("难民营") == null)
		{
			目标 = transform.position + new Vector3(0,10,0);
			GetComponent<猪的基础>().gethurt(100);
		}
		StartCoroutine(鸟的轨迹());
    }

    void FixedUpdate()
    {
    	// In FixedUpdate, deltaTime is the fixed step, so this turns 300 degrees per second; it is
    	// set on the transform despite the frozen rigidbody rotation.
    	transform.Rotate(0,0,Time.deltaTime * 300);
    	if(!isshoot)
    		放猪点.transform.parent.GetComponent<猪弹弓>().皮筋连接点 = transform.position;
    }


    IEnumerator 鸟的轨迹()
    {
		GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation 
		| RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
		float t =0;
		float 半距离 = 放猪点.transform.position.x - transform.position.x;
		Vector3 start = transform.position;
		Vector3 end = 放猪点.transform.position;
		Vector3 center = new Vector3(end.x - 半距离 / 2,end.y + 3,end.z);
		DOTween.To(()=> t, x=> t=x, 1, 1).
		SetEase(Ease.Linear);
		while(t<1)
		{
			transform.position = MyTools.GetBezierPoint(t,start,center,end);
			yield return new WaitForSeconds(0.01f);
		}

		isshoot = false;
		t=0;
		float 飞去半距离 = 目标.x - transform.position.x;
		Vector3 start2 =transform.position;
		Vector3 end2 = 目标 ;
		// For a target 8 units to the left, this control point lies 4 units right of the target
		// and 4 units above it.
		Vector3 center2 = new Vector3(end2.x - 飞去半距离 / 2,end2.y + Mathf.Abs(飞去半距离 / 2),end2.z);
		Vector2 方向 = (center2 - start2).normalized;
		// Atan of the slope stays within -90 to 90 degrees, so the 1-unit step below always heads
		// right.
		float 角度 = Mathf.Atan(方向.y/方向.x) * Mathf.Rad2Deg;
		float x射 = start2.x + Mathf.Cos(角度 * Mathf.Deg2Rad);
		float y射 = start2.y + Mathf.Sin(角度 * Mathf.Deg2Rad);
		transform.DOMove(new Vector2(x射,y射),0.2f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(0.21f);
		GetComponent<猪的基础>().游戏控制中心.PlaySound("蓝鸟技能");
		isshoot = true;
		放猪点.transform.parent.GetComponent<猪弹弓>().皮筋连接点 = 放猪点.transform.position;
		DOTween.To(()=> t, x=> t=x, 1, 4).
		SetEase(Ease.Linear);
		while(t<1)
		{
			transform.position = MyTools.GetBezierPoint(t,start2,center2,end2);
			yield return new WaitForSeconds(0.01f);
			if(t >= 0.9)	
				GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
		}

		yield return new WaitForSeconds(5);
		GetComponent<猪的基础>().gethurt(100);
    }

    
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			// Only a player with Drag that is neither god nor loaded gets stoptime 10, and only
			// then is the piglet hurt.
			if(other.gameObject.GetComponent<Drag>() 
			&& !other.gameObject.GetComponent<Drag>().god
			&& !other.gameObject.GetComponent<Drag>().是否上膛)
			{
				other.gameObject.GetComponent<Drag>().stoptime = 10;
				GetComponent<猪的基础>().gethurt(100);
			}
		}
		if(other.gameObject.name.Contains("难民"))
		{
			GetComponent<猪的基础>().游戏控制中心.PlaySound("猪受伤");
			GetComponent<猪的基础>().gethurt(100);
		}
	}
}
