/*
 * Toggles a radial menu of recruit choices, where each child holds a 选择要招募的难民 whose saved pos is
 * its open position. onclick tweens the children out to pos or back to zero, fades them and their
 * first child, and switches their colliders on or off. A purchase copies 招募索引 to the 招募 component
 * on 难民营 and then calls its OnMouseDown.
 */
using DG.Tweening;
using UnityEngine;

public class 选择器 : MonoBehaviour
{
	public void 购买()
	{
		this.难民营.GetComponent<招募>().招募索引 = this.招募索引;
		this.难民营.GetComponent<招募>().OnMouseDown();
	}

	public void 展示重置()
	{
		// Adds 0.5 on each axis to the scale of the child whose index equals 招募索引.
		for (int i = 0; i < base.transform.childCount; i++)
		{
			if (i == this.招募索引)
			{
				base.transform.GetChild(i).localScale += new Vector3(0.5f, 0.5f, 0.5f);
			}
		}
	}

	public void onclick()
	{
		if (!this.open)
		{
			for (int i = 0; i < base.transform.childCount; i++)
			{
				base.transform.GetChild(i).transform.DOLocalMove(base.transform.GetChild(i).GetComponent<选择要招募的难民>().pos, 0.3f, false);
				base.transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(1f, 0.3f);
				base.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f, 0.3f);
				base.transform.GetChild(i).GetComponent<CircleCollider2D>().enabled = true;
			}
			this.展示重置();
			this.open = true;
			return;
		}
		
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).transform.DOLocalMove(Vector3.zero, 0.3f, false);
			base.transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);
			base.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);
			base.transform.GetChild(i).GetComponent<CircleCollider2D>().enabled = false;
		}
		this.open = false;
	}

	private void OnMouseEnter()
	{
		if (!this.open)
		{
			// Hovering sets scale 0.3 only while the menu is closed, and leaving restores the
			// scale saved at Start.
			base.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
	}

	private void OnMouseExit()
	{
		base.transform.localScale = this.size;
	}

	private void OnMouseDown()
	{
		this.onclick();
	}

	private void Start()
	{
		// Each child's scale and open position are saved before onclick collapses them. open is
		// set to true first so that this call closes the menu.
		this.size = base.transform.localScale;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).GetComponent<选择要招募的难民>().size = base.transform.GetChild(i).GetComponent<选择要招募的难民>().transform.localScale;
			base.transform.GetChild(i).GetComponent<选择要招募的难民>().pos = base.transform.GetChild(i).GetComponent<选择要招募的难民>().transform.localPosition;
		}
		this.open = true;
		this.onclick();
	}

	public Vector3 size;

	public Vector3 pos;

	public bool open;

	public int 招募索引;

	public GameObject 难民营;
}
