/*
 * Each frame draws the enemy slingshot's two bands from the 右 and 左 line renderers to 皮筋连接点. Flung
 * pigs drag that point while loaded and reset it to the pouch after launch; with 皮筋长度 at 0, both
 * bands meet at one point.
 */
using UnityEngine;
using DG.Tweening;

public class 猪弹弓 : MonoBehaviour
{
	public LineRenderer RightPoint;
	public LineRenderer LeftPoint; // 两条皮筋线
	public Vector3 皮筋连接点;
	public GameObject 垫垫;
	public Vector3 circlecenter;

	void Start()
	{
		RightPoint = GameObject.Find("右").GetComponent<LineRenderer>();
		LeftPoint = GameObject.Find("左").GetComponent<LineRenderer>();
		皮筋连接点 = transform.GetChild(1).position;
		circlecenter = transform.GetChild(1).position;
	}

	public void SetBird(GameObject bird)
	{
		if(bird!=null)
		{
			StartCoroutine("鸟上架的动画",bird);
		}
	}

	void Update()
	{
		float 皮筋长度 = 0;

		RightPoint.SetPosition(0, RightPoint.transform.position);
		RightPoint.SetPosition(1, new Vector3(皮筋连接点.x - 皮筋长度,
			皮筋连接点.y, 皮筋连接点.z));
		// Width is 0.18 minus 0.08 per unit of distance from the slingshot: 0.1 at 1 unit, 0 at
		// 2.25.
		RightPoint.startWidth = 0.1f+(0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点));
		RightPoint.endWidth = 0.1f+(0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点));
		LeftPoint.SetPosition(0, LeftPoint.transform.position);
		LeftPoint.SetPosition(1, new Vector3(皮筋连接点.x + 皮筋长度,
			皮筋连接点.y,皮筋连接点.z));
		LeftPoint.startWidth = 0.1f+(0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点));
		LeftPoint.endWidth = 0.1f+(0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点));
	}

}
