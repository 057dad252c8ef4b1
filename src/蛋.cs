/*
 * Adds the egg to GameCenter.张全蛋 at Start, the list thieves and birds search, and turns off its
 * collisions with objects tagged build. owner holds the thief carrying it, or null.
 */
using UnityEngine;

public class 蛋 : MonoBehaviour
{
	private void Start()
	{
		this.游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
		this.游戏控制中心.张全蛋.Add(base.gameObject);
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "build")
		{
			Physics2D.IgnoreCollision(base.GetComponent<Collider2D>(), other.gameObject.GetComponent<Collider2D>());
		}
	}

	public GameObject owner;

	public GameCenter 游戏控制中心;
}
