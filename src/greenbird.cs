/*
 * Drives a helper bird that flies above the nest object 鸟巢, hunts for an egg in GameCenter.张全蛋
 * that has an owner, grabs it and carries it back to the nest. The 寻找鸟 coroutine re-plans every
 * half second with DOTween moves. FixedUpdate does the grab when the bird gets within 0.3 units of
 * its target, and spins the sprite. Each cycle subtracts 0.5 from time, so the default 120 gives
 * about 240 cycles before the bird explodes.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class greenbird : MonoBehaviour
{
	private void Start()
	{
		this.游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
		this.鸟巢 = GameObject.Find("鸟巢");
		base.StartCoroutine(this.寻找鸟());
	}

	private void die()
	{
		GameObject newBoom = UnityEngine.Object.Instantiate<GameObject>(this.boom);
		newBoom.transform.position = base.transform.position;
		UnityEngine.Object.Destroy(newBoom, 0.1f);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private IEnumerator 寻找鸟()
	{
		// The bird opens with a one-second flight to five units above the nest and a full spin.
		base.transform.DOMove(this.鸟巢.transform.position + new Vector3(0f, 5f, 0f), 1f, false);
		base.transform.DORotate(new Vector3(0f, 0f, 360f), 1f, RotateMode.FastBeyond360);
		for (;;)
		{
			this.aim = this.findegg();
			if (this.aim != null && this.hand == null)
			{
				// The move target is 1.5 units past the egg along the approach direction, so the
				// flight path runs through the egg and into grab range.
				Vector2 direction = (this.aim.transform.position - base.transform.position).normalized;
				DOTween.To(() => this.rotatespeed, delegate(float x)
				{
					this.rotatespeed = x;
				}, 260f, 0.3f);
				base.transform.DOMove((Vector2)this.aim.transform.position + direction * 1.5f, 0.5f, false).
					SetEase(Ease.InOutSine);
			}
			else if (this.aim == null && this.hand == null)
			{
				base.transform.DOMove(this.鸟巢.transform.position + new Vector3(0f, 5f, 0f), 1f, false);
			}
			if (this.aim == null && this.hand != null)
			{
				base.transform.DOMove((Vector2)this.鸟巢.transform.position, 0.5f, false).SetEase(Ease.Linear);
				// This wait blocks the loop, so no new target is chosen until the bird is within
				// 0.5 units of the nest.
				while (Vector2.Distance(this.鸟巢.transform.position, base.transform.position) > 0.5f)
				{
					yield return new WaitForSeconds(0.01f);
				}
				// Drops the carried egg at the nest; it is no longer stolen, so its owner is cleared.
				this.hand.GetComponent<蛋>().owner = null;
				// Detaching releases the egg that FixedUpdate parented to this bird.
				base.transform.DetachChildren();
				this.hand = null;
			}
			this.time -= 0.5f;
			if (this.time <= 0f)
			{
				this.die();
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void FixedUpdate()
	{
		if (this.hand == null && this.aim != null && 
			Vector2.Distance(this.aim.transform.position, base.transform.position) < 0.3f)
		{
			this.hand = this.aim;
			this.aim.transform.parent = base.transform;
			// The egg sits under the bird at a random horizontal offset of up to half a unit.
			// Clearing aim stops the next cycle from chasing the egg it already holds.
			this.aim.transform.localPosition = Vector3.zero + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0f, 0f);
			this.aim = null;
		}
		if (!this.isability)
		{
			base.transform.Rotate(0f, 0f, Time.deltaTime * this.rotatespeed);
		}
	}

	/// <summary>
	/// Returns the first egg in 张全蛋 whose owner is set. Returns null when the bird already holds an
	/// egg or no egg has an owner.
	/// </summary>
	public GameObject findegg()
	{
		if (this.hand == null)
		{
			foreach (GameObject egg in this.游戏控制中心.张全蛋)
			{
				if (egg.GetComponent<蛋>().owner != null)
				{
					return egg;
				}
			}
		}
		return null;
	}

	private float rotatespeed = 130f;

	public float time = 120f;

	public bool isability;

	public GameObject 鸟巢;

	public GameObject hand;

	public GameCenter 游戏控制中心;

	public GameObject boom;

	public GameObject aim;
}
