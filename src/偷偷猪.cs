/*
 * Moves a thief pig toward the nest in half-unit hops, picks up the first free egg it lands near,
 * then hops back toward its start point 家 and fades out with the egg. The state coroutine starts a
 * jump each cycle and then waits movespeed seconds. Each jump both moves the pig and tries the
 * pickup, which sets hand and the egg's 蛋.owner. 带走 removes the egg from GameCenter.张全蛋 and the
 * pig from 全猪集 before destroying it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 偷偷猪 : MonoBehaviour
{
	private void Start()
	{
		this.鸟巢 = GameObject.Find("鸟巢");
		this.家 = base.transform.position;
		this.游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
		this.开始去偷();
	}

	public void 开始去偷()
	{
		base.StartCoroutine(this.state());
	}

	private IEnumerator state()
	{
		for (;;)
		{
			if (this.hand == null)
			{
				// Each cycle the hop direction is picked by which side of the pig the nest is on,
				// and each hop also shifts z by -0.063.
				if (this.鸟巢.transform.position.x - base.transform.position.x > 0f)
				{
					base.StartCoroutine(this.jump(base.transform.position + new Vector3(0.5f, 0f, -0.063f)));
				}
				else
				{
					base.StartCoroutine(this.jump(base.transform.position + new Vector3(-0.5f, 0f, -0.063f)));
				}
			}
			else
			{
				// Once a carrying pig is right of its home x, it starts leaving and the loop
				// breaks, so no further jumps start.
				if (base.transform.position.x - this.家.x > 0f)
				{
					base.StartCoroutine(this.带走());
					break;
				}
				if (this.家.x - base.transform.position.x > 0f)
				{
					base.StartCoroutine(this.jump(base.transform.position + new Vector3(0.5f, 0f, -0.063f)));
				}
				else
				{
					base.StartCoroutine(this.jump(base.transform.position + new Vector3(-0.5f, 0f, -0.063f)));
				}
				// While the pig carries an egg, the cycle delay is fixed at 0.5 seconds.
				this.movespeed = 0.5f;
			}
			yield return new WaitForSeconds(this.movespeed);
		}
		yield break;
	}

	private IEnumerator 带走()
	{
		base.transform.GetComponent<SpriteRenderer>().DOFade(0f, 3f);
		yield return new WaitForSeconds(3f);
		// The object at child index 1 is removed from 张全蛋 only when the pig has at least two
		// children.
		if (base.transform.childCount > 1)
		{
			this.游戏控制中心.张全蛋.Remove(base.transform.GetChild(1).gameObject);
		}
		this.游戏控制中心.全猪集.Remove(base.gameObject);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	private IEnumerator jump(Vector3 end)
	{
		float t = 0f;
		// t tweens from 0 to 1 over a sixth of movespeed. Each step passes t, start, a control
		// point 0.25 above the midpoint, and end to MyTools.GetBezierPoint.
		DOTween.To(() => t, delegate(float x)
		{
			t = x;
		}, 1f, this.movespeed / 6f);
		Vector3 start = base.transform.position;
		Vector3 center = new Vector3(start.x + (end.x - start.x) / 2f, start.y + 0.25f, -0.063f);
		while (t < 1f)
		{
			base.transform.position = MyTools.GetBezierPoint(t, start, center, end);
			yield return new WaitForSeconds(0.01f);
		}
		foreach (GameObject egg in this.游戏控制中心.张全蛋)
		{
			// An egg within 0.5 units horizontally is taken only if it has no owner and no parent,
			// so eggs already held by a thief or a bird are skipped.
			if (egg != null && Mathf.Abs(egg.transform.position.x - base.transform.position.x) < 0.5f)
			{
				if (egg.GetComponent<蛋>().owner == null && egg.transform.parent == null)
				{
					egg.transform.parent = base.transform;
					egg.GetComponent<蛋>().owner = base.gameObject;
					this.hand = egg;
					this.hand.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					this.hand.transform.localPosition = new Vector3(0f, 0f, -0.1f);
					break;
				}
				print(Mathf.Abs(egg.transform.position.x - base.transform.position.x));
			}
		}
		yield break;
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		// Collisions with other thieves and with objects tagged build are turned off for that pair
		// after the first contact.
		if (other.gameObject.name == "偷偷猪" || other.gameObject.tag == "build")
		{
			Physics2D.IgnoreCollision(base.GetComponent<Collider2D>(), other.gameObject.GetComponent<Collider2D>());
		}
	}

	public float movespeed = 1f;

	public GameObject aimegg;

	public GameObject hand;

	public GameCenter 游戏控制中心;

	public Vector3 家;

	public GameObject 鸟巢;
}
