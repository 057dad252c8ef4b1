/*
 * Flings a pig from the enemy slingshot. Start picks a target, then a coroutine moves the pig
 * along two curves from MyTools.GetBezierPoint, into the pouch at 放猪点 and out toward the target,
 * before physics takes over. While isshoot is false, FixedUpdate drags the slingshot's band point
 * with the pig.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class 弹弓猪仔 : MonoBehaviour
{
    public GameObject 放猪点;
    public bool isshoot = true;
    public Vector3 目标 = Vector3.zero;

    void Start()
    {
        放猪点 = GameObject.Find("放猪点");
		// The first bird not loaded on a slingshot becomes the target; Vector3.zero means none, so
		// a bird exactly at the origin also counts as none.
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
    	// With no bird, aim at the refugee camp; with neither, aim 10 units straight up and take
    	// 100 damage at once.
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
		// The control point is halfway along x and 3 units above the pouch: going from x 0 to a
		// pouch at x 4, it sits at x 2.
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
		Vector3 center2 = new Vector3(end2.x - 飞去半距离 / 2,end2.y + Mathf.Abs(飞去半距离 / 2),end2.z);
		Vector2 方向 = (center2 - start2).normalized;
		// Atan of the slope keeps the angle within -90 to 90 degrees, so this 1-unit step always
		// goes right, which is against the flight for a target on the left.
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
			if(other.gameObject.GetComponent<Drag>() 
			&& !other.gameObject.GetComponent<Drag>().god
			&& !other.gameObject.GetComponent<Drag>().是否上膛)
				other.gameObject.GetComponent<Drag>().stoptime = 10;
			GetComponent<猪的基础>().gethurt(100);
		}
		if(other.gameObject.name.Contains("难民"))
			GetComponent<猪的基础>().gethurt(100);
	}
}
