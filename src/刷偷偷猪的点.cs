/*
 * Spawns a thief pig prefab at this point in an endless loop. Each spawn is named 偷偷猪 so the
 * thieves' collision check matches it, gets this movespeed, and is followed by a wait of spawntime
 * to spawntime + 9 whole seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class 刷偷偷猪的点 : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine(this.开始出怪());
	}

	private IEnumerator 开始出怪()
	{
		for (;;)
		{
			GameObject pig = UnityEngine.Object.Instantiate<GameObject>(this.偷偷猪);
			pig.name = "偷偷猪";
			pig.transform.position = base.transform.position + new Vector3(0f, 0f, 0.14f);
			pig.GetComponent<偷偷猪>().movespeed = this.movespeed;
			yield return new WaitForSeconds(UnityEngine.Random.Range(this.spawntime, this.spawntime + 10));
		}
	}

	public GameObject 偷偷猪;

	public int spawntime = 60;

	public float movespeed = 3f;
}
