/*
 * Picks a random sprite from states when the tree starts, so copies of one prefab can look
 * different.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class 树 : MonoBehaviour
{
	private void Start()
	{
		base.GetComponent<SpriteRenderer>().sprite = this.states[UnityEngine.Random.Range(0, this.states.Count)];
	}

	public List<Sprite> states;
}
