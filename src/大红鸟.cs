/*
 * Pushes the body downward once when it appears, and after 2 seconds bursts into 10 feather
 * effects at three times normal scale and 2 or 3 smoke puffs at its position, then destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 大红鸟 : MonoBehaviour
{
    public GameObject 烟雾;
    public  List<GameObject> 羽毛特效;
    void Start()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0,-100));
        StartCoroutine(die());
    }

    IEnumerator die()
    {
        yield return new WaitForSeconds(2);
        SpawnFx(10, 3f);
    }
    
    
    void SpawnFx(int fxcount,float scale)
    {
        for (int i = 0; i < fxcount; i++)
        {
            GameObject fx = Instantiate(羽毛特效[Random.Range(0, 羽毛特效.Count)]);
            fx.transform.localScale=new Vector3(scale,scale,scale);
            fx.transform.position = new Vector3(transform.position.x, transform.position.y,
                -0.04f + Random.Range(0f, -0.02f));
        }

        // The integer range excludes its upper bound, so 2 or 3 puffs.
        int 烟雾数量 = Random.Range(2, 4);
        for (int i = 0; i < 烟雾数量; i++)
        {
            GameObject 烟雾fx = Instantiate(烟雾);
            烟雾fx.transform.position = transform.position;
            烟雾fx.transform.position = new Vector3(transform.position.x, transform.position.y,
                -0.04f + Random.Range(0f, -0.02f));
        }

        // The object is destroyed only after every effect has taken its position.
        Destroy(gameObject);
    }
}
