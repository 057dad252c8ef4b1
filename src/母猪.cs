/*
 * Spawns a piglet half a unit to its left every 出崽速度 seconds after a random start offset; any
 * template may be chosen while 是否有房檐 is set, otherwise always the first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 母猪 : MonoBehaviour
{
	public List<GameObject> 猪仔模板;
	public GameObject 猪崽;
	public float 出崽速度 = 5;

	void Start()
	{
		StartCoroutine(生猪崽());
	}

	IEnumerator 生猪崽()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0,出崽速度));
		while(true)
		{
			yield return new WaitForSeconds(出崽速度);
			if(GetComponent<猪的基础>().游戏控制中心.是否有房檐)
				猪崽 = Instantiate(猪仔模板[UnityEngine.Random.Range(0,猪仔模板.Count)]);
			else
				猪崽 = Instantiate(猪仔模板[0]);
			猪崽.transform.position = transform.position + new Vector3(-0.5f,0,0);
		}
	}
}
