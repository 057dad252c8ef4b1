/*
 * Shows a popup number that scales in, holds, scales out and then destroys itself. SetNumber lays
 * out one sprite per decimal digit and can also be called on its own. setbase must run before
 * Start so that the coroutine uses the given number, size and hold time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class 分数 : MonoBehaviour
{
    public List<Sprite> Numbers;
    public GameObject 数字模板;
    private int number = 10;
    private float size = 1;
    private float time = 0.3f;
    public void setbase(int number, float size, float time)
    {
        this.number = number;
        this.size = size;
        this.time = time;
    }
    IEnumerator 开始展示()
    {
        // With the default time of 0.3, the object is destroyed at 0.7s, just after the 0.2s
        // shrink that starts at 0.3s.
        Destroy(gameObject, 0.4f + time);
        SetNumber(this.number);
        transform.localScale = Vector3.zero;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        transform.DOScale(new Vector3(size, size, size), 0.2f);
        yield return new WaitForSeconds(time);
        transform.DOScale(Vector3.zero, 0.2f);

    }
    void Start()
    {
        StartCoroutine(开始展示());
    }

    public void SetNumber(int number)
    {
        int de;
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        string s = number.ToString();
        de = 0;
        foreach (var i in s)
        {
            GameObject e = Instantiate(数字模板, transform);


            // Only the exact values 5000 and 10000 are tinted. The whole number decides the tint,
            // so every digit gets the same colour.
            if (number == 5000)
            {
                e.GetComponent<SpriteRenderer>().color = Color.green;
            }
            else if (number == 10000)
            {
                e.GetComponent<SpriteRenderer>().color = Color.red;
            }
            // Digits go left to right 0.2 apart: for 123, the digits 1, 2 and 3 sit at x 0, 0.2
            // and 0.4.
            e.transform.localPosition = new Vector3(de * 0.2f, 0, 0);
            e.GetComponent<SpriteRenderer>().sprite = Numbers[int.Parse(i.ToString())];
            de += 1;
        }

    }
}
