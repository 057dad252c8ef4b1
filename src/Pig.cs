/*
 * Tracks damage on a pig as an index, nowstate, into its lists of sprites and animator
 * controllers, and destroys the pig once that index reaches the end of the sprite list. Start adds
 * the object to GameCenter.全猪集 and starts a blink loop. Each collision adds up to three steps for
 * the other body's speed and up to three for this body's own speed. 坏了 then spawns effects and
 * checks for death, and removing the last pig from 全猪集 makes GameCenter load the next level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class Pig : MonoBehaviour
{
	/// <summary>
	/// Plays a random clip name from 猪哼哼, then waits 10 to 19 whole seconds (the int overload of
	/// Random.Range excludes its upper bound), until die is set.
	/// </summary>
	private IEnumerator 猪叫()
	{
		while (!this.die)
		{
			this.游戏控制中心.PlaySound(this.猪哼哼[UnityEngine.Random.Range(0, this.猪哼哼.Count)]);
			yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20));
		}
		yield break;
	}

	private IEnumerator 表情控制()
	{
		for (;;)
		{
			// Random.Range(0, 4) gives 1 about one time in four, so the blink flag is set on
			// roughly a quarter of the one-second ticks and cleared on the rest.
			if (UnityEngine.Random.Range(0, 4) == 1)
			{
				base.GetComponent<Animator>().SetBool("blink", true);
			}
			else
			{
				base.GetComponent<Animator>().SetBool("blink", false);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private void Start()
	{
		this.游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
		this.游戏控制中心.全猪集.Add(base.gameObject);
		base.StartCoroutine(this.表情控制());
	}

	private void Update()
	{
		// The bounds checks keep the last applied sprite and controller once nowstate passes the
		// end of either list.
		if (this.states.Count > 0 && this.nowstate < this.states.Count)
		{
			base.GetComponent<SpriteRenderer>().sprite = this.states[this.nowstate];
		}
		if (this.nowstate < this.stateanimator.Count)
		{
			base.GetComponent<Animator>().runtimeAnimatorController = this.stateanimator[this.nowstate];
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.GetComponent<Rigidbody2D>() != null)
		{
			float 对方速度x = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.x);
			float 对方速度y = Mathf.Abs(other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
			// Thresholds are a quarter, a half and all of health. For example, health 8 and an
			// incoming speed of 5 on either axis passes 2 and 4 but not 8, adding two states.
			if (对方速度x >= this.health / 4f || 对方速度y >= this.health / 4f)
			{
				this.nowstate++;
			}
			if (对方速度x >= this.health / 2f || 对方速度y >= this.health / 2f)
			{
				this.nowstate++;
			}
			if (对方速度x >= this.health || 对方速度y >= this.health)
			{
				this.nowstate++;
			}
		}
		// This body's own speed is counted as well, so one hard hit can advance nowstate by up to
		// six.
		float 速度x = Mathf.Abs(base.GetComponent<Rigidbody2D>().velocity.x);
		float 速度y = Mathf.Abs(base.GetComponent<Rigidbody2D>().velocity.y);
		if (速度x >= this.health / 4f || 速度y >= this.health / 4f)
		{
			this.nowstate++;
		}
		if (速度x >= this.health / 2f || 速度y >= this.health / 2f)
		{
			this.nowstate++;
		}
		if (速度x >= this.health || 速度y >= this.health)
		{
			this.nowstate++;
		}
		this.坏了();
	}

	private void 坏了()
	{
		int fxcount = UnityEngine.Random.Range(1, 2);
		if (this.fx != null)
		{
			for (int i = 0; i < fxcount; i++)
			{
				UnityEngine.Object.Instantiate<GameObject>(this.fx).transform.position = 
					new Vector2(base.transform.position.x + UnityEngine.Random.Range(-1f, 1f) * this.FxHorizontal, 
						base.transform.position.y + UnityEngine.Random.Range(-1f, 1f) * this.FxVertical);
			}
		}
		// The die flag keeps a second call from repeating the score, sound and level check before
		// Destroy takes effect at the end of the frame.
		if (this.nowstate >= this.states.Count && !this.die)
		{
			GameObject newBoom = UnityEngine.Object.Instantiate<GameObject>(this.boom);
			newBoom.transform.position = base.transform.position;
			this.游戏控制中心.展示分数(base.transform.position, 5000, 1f, 1f);
			// The pig is removed before the count check, so the call that empties 全猪集 is the one
			// that triggers LoadNextLevel.
			this.游戏控制中心.全猪集.Remove(base.gameObject);
			if (this.游戏控制中心.全猪集.Count == 0)
			{
				this.游戏控制中心.LoadNextLevel();
			}
			if (!this.die)
			{
				this.游戏控制中心.PlaySound(this.死了的声音);
				this.die = true;
			}
			// Children are detached so they stay in the scene when this object is destroyed.
			base.transform.DetachChildren();
			UnityEngine.Object.Destroy(newBoom, 0.3f);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public int FxHorizontal = 1;

	public int FxVertical = 1;

	public List<Sprite> states;

	public List<RuntimeAnimatorController> stateanimator;

	public int nowstate;

	public float health = 1f;

	public GameObject fx;

	public GameObject boom;

	public GameCenter 游戏控制中心;

	public List<string> 猪哼哼;

	public string 死了的声音;

	public bool die;
}
