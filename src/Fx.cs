/*
 * Spawns one short-lived debris particle. On Start it picks a random sprite from Fxs and a random
 * tilt, starts DOTween spin and shrink-to-zero tweens, and schedules its own destruction after
 * 存在时间 seconds. block reads maxfxcount and size to limit debris count and scale.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class Fx : MonoBehaviour {

    public List<Sprite> Fxs;
    public int maxfxcount = 8;
    public float 存在时间 = 1f;
    public bool 是否下落;
    public float size;
    // Use this for initialization
    void Start ()
    {
        if(!是否下落)
        {
            // Non-falling debris gets a gravity scale between -0.1 and 0.1, so it drifts slightly
            // up or down instead of dropping.
            GetComponent<Rigidbody2D>().gravityScale = Random.Range(-0.1f, 0.1f);
        }
        
        GetComponent<SpriteRenderer>().sprite = Fxs[Random.Range(0, Fxs.Count)];
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
        transform.DORotate(new Vector3(0,0,360), 4,RotateMode.FastBeyond360);
        transform.DOScale(Vector3.zero,3).SetEase(Ease.InCubic);
        Destroy(gameObject, 存在时间);
    }
    void Update()
    {
        if(!是否下落)
        {
            // Translate works in local space, so the 0.2 units-per-second drift turns as the spin
            // tween rotates the object.
            transform.Translate(Time.deltaTime/5, 0, 0);
        }
        
    }
    
}
