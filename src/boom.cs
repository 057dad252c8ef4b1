/*
 * Explosion push. On Start, and every second after while it exists, each collider tagged Enemy
 * within 1 unit gets a 700 force away from this object's center.
 */
using UnityEngine;
using System.Collections;

public class boom : MonoBehaviour {

    // Use this for initialization

    void Start ()
    {
        StartCoroutine("Boom");
    }
    IEnumerator Boom()
    {
        while (true)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 1f);

            foreach (var col in colliders)
            {
                if (col.tag == "Enemy")
                {
                    Vector2 dir = transform.position - col.transform.position;
                    // An enemy exactly at the center normalizes to a zero vector and gets no push.
                    dir = dir.normalized;
                    col.GetComponent<Rigidbody2D>().AddForce(-dir * 700);
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

}
