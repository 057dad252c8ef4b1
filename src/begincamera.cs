/*
 * Drifts the camera right at a third of a unit per second and moves each background child a tenth
 * as fast.
 */
using UnityEngine;

using System.Collections.Generic;
public class begincamera : MonoBehaviour {

    public GameObject 背景;
    public List<Transform> skylist;
	void Start () {
        for(int i =0; i < 背景.transform.childCount; i++)
        {
            skylist.Add(背景.transform.GetChild(i));
        }
	}
	
	// Update is called once per frame
	void Update () {
        float temp = Time.deltaTime/3;
        transform.Translate(temp, 0,0);
        foreach(Transform q in skylist)
        {
            q.transform.Translate(temp / 10, 0, 0);
        }
	}
}
