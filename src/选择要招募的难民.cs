/*
 * A single menu choice: hovering grows it by 0.2 from its saved size, and a click passes its 招募索引
 * to the parent 选择器, which buys through 招募.
 */
using UnityEngine;

public class 选择要招募的难民 : MonoBehaviour
{
	private void OnMouseEnter()
	{
		base.transform.localScale = this.size + new Vector3(0.2f, 0.2f, 0.2f);
	}

	private void OnMouseExit()
	{
		base.transform.localScale = this.size;
	}

	private void OnMouseDown()
	{
		base.transform.parent.GetComponent<选择器>().招募索引 = this.招募索引;
		base.transform.parent.GetComponent<选择器>().购买();
	}

	public int 招募索引;

	public Vector3 size;

	public Vector3 pos;
}
