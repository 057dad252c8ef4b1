/*
 * Waits 9 units right of where it was placed until any one trigger fires, then shows its first two
 * children, slides back over 2 seconds, and only after that enables two line renderers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class 出现 : MonoBehaviour
{
    public GameObject 什么物体破坏后出现;
    public int 出现时间 = 50;
    public int 多少只鸟后出现 = 7;
    public Vector3 startpos = Vector3.zero;
    public GameCenter 游戏控制中心;

    void Start()
    {
		游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        startpos = transform.position;
		transform.position += new Vector3(9,0,0);
		StartCoroutine(出现了());
    }

	IEnumerator 出现了()
	{
		while(true)
		{
			// One met trigger is enough; with 出现时间 at 50, the countdown alone passes on the 52nd
			// one-second check.
			int 出现哥数 = 0;
			if(出现时间 < 0)
				出现哥数 += 1;
			if(什么物体破坏后出现 == null)
				出现哥数 += 1;
	        if(游戏控制中心.飞鸟集.Count >= 多少只鸟后出现)
	            出现哥数 += 1;
            if (出现哥数 >= 1)
                break;
           出现时间 -= 1;
           yield return new WaitForSeconds(1);
        }
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(true);
		transform.DOMove(startpos,2);
		yield return new WaitForSeconds(2);
		transform.GetChild(0).GetChild(2).GetComponent<LineRenderer>().enabled = true;
		transform.GetChild(0).GetChild(3).GetComponent<LineRenderer>().enabled = true;
	}
}
