/*
 * Handles a recruitment spot. A click charges a price chosen by 招募索引 through GameCenter.花钱 and,
 * when that returns true, spawns the matching prefab from birds. Indices 0 and 3 spawn a bird that
 * flies along a curve to the 碗 object or beside the slingshot, with its Drag flagged god during
 * the flight. Indices 1 and 2 appear in place. The spot also takes hits from pigs and destroys its
 * parent when its health runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class 招募 : MonoBehaviour
{
	private void Start()
	{
		this.碗 = GameObject.Find("碗");
		this.游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
	}

	public void OnMouseDown()
	{
		// An index outside 0 to 3 keeps price 0, takes the non-2 branch, passes 0 to 花钱 and spawns
		// nothing.
		int 价格 = 0;
		switch (this.招募索引)
		{
		case 0:
			价格 = 10000;
			break;
		case 1:
			价格 = 20000;
			break;
		case 2:
			价格 = 700000;
			break;
		case 3:
			价格 = 50000;
			break;
		}
		// Index 2 is only charged and spawned in place while GameCenter.白斩鸡 is null.
		if (this.招募索引 == 2 && 
			游戏控制中心.白斩鸡 == null && 
			游戏控制中心.花钱(base.transform.position, 价格, 2f, 1f))
		{
			// The clone takes the prefab's name, dropping the "(Clone)" suffix Unity adds, so
			// name-based checks match it.
			GameObject bird = UnityEngine.Object.Instantiate<GameObject>(this.birds[this.招募索引]);
			bird.name = this.birds[this.招募索引].name;
			GameObject fx = UnityEngine.Object.Instantiate<GameObject>(this.spawnfx);
			fx.transform.position = base.transform.position + new Vector3(0f, 0f, -1f);
			UnityEngine.Object.Destroy(fx, 0.2f);
			bird.transform.position = base.transform.position;
			return;
		}
		// The index test comes first, so 花钱 is never called for index 2 in this branch.
		if (this.招募索引 != 2 && 游戏控制中心.花钱(base.transform.position, 价格, 2f, 1f))
		{
			if (this.招募索引 == 0 || this.招募索引 == 3)
			{
				base.StartCoroutine(this.找到新的小鸟());
				return;
			}
			if (this.招募索引 == 1)
			{
				GameObject bird = UnityEngine.Object.Instantiate<GameObject>(this.birds[this.招募索引]);
				bird.name = this.birds[this.招募索引].name;
				GameObject fx = UnityEngine.Object.Instantiate<GameObject>(this.spawnfx);
				fx.transform.position = base.transform.position + new Vector3(0f, 0f, -1f);
				UnityEngine.Object.Destroy(fx, 0.2f);
				bird.transform.position = base.transform.position;
			}
		}
	}

	private IEnumerator 找到新的小鸟()
	{
		GameObject bird = UnityEngine.Object.Instantiate<GameObject>(this.birds[this.招募索引]);
		GameObject fx = UnityEngine.Object.Instantiate<GameObject>(this.spawnfx);
		// god stays true for the whole flight and is cleared only if the bird still exists when
		// the curve ends.
		bird.GetComponent<Drag>().god = true;
		fx.transform.position = base.transform.position + new Vector3(0f, 0f, -1f);
		UnityEngine.Object.Destroy(fx, 0.2f);
		bird.transform.position = base.transform.position;
		
		float t = 0f;
		Vector3 start = bird.transform.position;
		// The default landing point is one unit left of the slingshot. A 碗 object found at Start
		// replaces it with a point half a unit above that object.
		Vector3 end = this.游戏控制中心.弹弓.transform.position - new Vector3(1f, 0f, 0f);
		if (this.碗 != null)
		{
			end = this.碗.transform.position + new Vector3(0f, 0.5f, 0f);
		}
		float 距离 = end.x - base.transform.position.x;
		// The control point sits halfway horizontally between this spot and end, and 1.5 units
		// above end. For example, a spot at x 0 and an end at x 4 put it at x 2.
		Vector3 center = new Vector3(end.x - 距离 / 2f, end.y + 1.5f, end.z);
		DOTween.To(() => t, delegate(float x)
		{
			t = x;
		}, 1f, 1f).SetEase(Ease.Linear);
		// The bird null check ends the flight early if the bird is destroyed mid-air.
		while (t < 1f && bird != null)
		{
			bird.transform.position = MyTools.GetBezierPoint(t, start, center, end);
			yield return new WaitForSeconds(0.01f);
		}
		if (bird != null)
		{
			bird.GetComponent<Drag>().god = false;
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		// A 弹弓猪崽 or 长脚 costs 1 health and a 真猪 costs 2. With default health 10, ten small hits
		// destroy the parent object, which removes this spot with it.
		if (other.gameObject.name.Contains("弹弓猪崽") || other.gameObject.name.Contains("长脚"))
		{
			this.health--;
			this.SpawnFx(6, 1f);
			if (this.health <= 0)
			{
				UnityEngine.Object.Destroy(base.transform.parent.gameObject);
			}
		}
		if (other.gameObject.name.Contains("真猪"))
		{
			this.health -= 2;
			this.SpawnFx(6, 1f);
			if (this.health <= 0)
			{
				UnityEngine.Object.Destroy(base.transform.parent.gameObject);
			}
		}
	}

	private void SpawnFx(int fxcount, float scale)
	{
		for (int i = 0; i < fxcount; i++)
		{
			GameObject fx = UnityEngine.Object.Instantiate<GameObject>(this.羽毛特效[UnityEngine.Random.Range(0, this.羽毛特效.Count)]);
			fx.transform.localScale = new Vector3(scale, scale, scale);
			// Each feather gets a z between -0.06 and -0.04.
			fx.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.04f + UnityEngine.Random.Range(0f, -0.02f));
		}
		// The int overload of Random.Range gives two or three smoke puffs.
		int 烟雾数量 = UnityEngine.Random.Range(2, 4);
		for (int j = 0; j < 烟雾数量; j++)
		{
			GameObject 烟雾fx = UnityEngine.Object.Instantiate<GameObject>(this.烟雾);
			烟雾fx.transform.position = base.transform.position;
			烟雾fx.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.04f + UnityEngine.Random.Range(0f, -0.02f));
		}
	}

	public int health = 10;

	public List<GameObject> birds;

	public GameObject spawnfx;

	public GameCenter 游戏控制中心;

	public GameObject 碗;

	public int 招募索引;

	public List<GameObject> 羽毛特效;

	public GameObject 烟雾;
}
