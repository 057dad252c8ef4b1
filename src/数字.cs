/*
 * Draws an integer as a row of digit images: SetNumber removes the current children and creates
 * one 数字模板 for each decimal digit, using that digit to index Numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 数字 : MonoBehaviour
{
    public List<Sprite> Numbers; 
    public GameObject 数字模板;
    void Start()
    {
        if (transform.childCount==0)
        {
            SetNumber(0);
        }
    }

    public void SetNumber(int number)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so the old children remain until then.
            Destroy(transform.GetChild(i).gameObject);
        }
        int numcount = number.ToString().Length;
        string numstring = number.ToString();
        for (int i = 0; i < numcount; i++)
        {
            char a = numstring[i];
            // Each character must be 0–9, so number must not be negative, and Numbers needs ten
            // entries.
            int nowint = int.Parse(a.ToString());
            GameObject numtemp =  Instantiate(数字模板, transform);
            numtemp.GetComponent<Image>().sprite = Numbers[nowint];
        }
    }

}
