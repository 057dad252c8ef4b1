/*
 * Drops an eave object to y -3.25 over 0.4 seconds and plays the 铁门音效 sound as it lands. It
 * absorbs hits until its integer health reaches zero, then shows an explosion at triple scale and
 * destroys itself.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class 房檐 : MonoBehaviour
{
	private void Start()
	{
		this.游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
		base.transform.DOMoveY(-3.25f, 0.4f, false);
		base.StartCoroutine(this.下坠());
	}

	private IEnumerator 下坠()
	{
		yield return new WaitForSeconds(0.4f);
		this.游戏控制中心.PlaySound("铁门音效");
		yield break;
	}

	public void gethurt(int damage)
	{
		this.health -= damage;
		if (this.health <= 0)
		{
			GameObject newBoom = UnityEngine.Object.Instantiate<GameObject>(this.boom);
			newBoom.transform.localScale = new Vector3(3f, 3f, 3f);
			newBoom.transform.position = base.transform.position;
			UnityEngine.Object.Destroy(newBoom, 0.2f);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		// The name checks are separate ifs, so a name matching more than one applies each. Pig
		// bodies are sent 100 damage through 猪的基础.gethurt while the eave loses 1 or 2. A 长脚 costs
		// the eave 3 and takes no damage back. With default health 40, the eave falls on the
		// fortieth 弹弓猪崽 hit.
		if (other.gameObject.name.Contains("弹弓猪崽"))
		{
			other.gameObject.GetComponent<猪的基础>().gethurt(100f);
			this.gethurt(1);
		}
		if (other.gameObject.name.Contains("真猪"))
		{
			other.gameObject.GetComponent<猪的基础>().gethurt(100f);
			this.gethurt(2);
		}
		if (other.gameObject.name.Contains("长脚"))
		{
			this.gethurt(3);
		}
	}

	public int health = 40;

	public GameCenter 游戏控制中心;

	public GameObject boom;
}
