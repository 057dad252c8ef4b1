/*
 * A projectile that stays put until setaim is called, then slides left at 4 units per second. It
 * explodes with a sound on its first collision, and otherwise removes itself after 20 seconds.
 */
using UnityEngine;

public class 炮弹 : MonoBehaviour
{
    public Vector2 direct = Vector2.zero;
    public bool begin;
    public GameObject boom;
    public GameCenter 游戏控制中心;
    public void setaim(Vector2 aim)
    {
        this.direct = aim;
        begin = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        Destroy(gameObject, 20f);
    }

    void FixedUpdate()
    {
        if (begin)
        {
            Vector2 norDir = Vector2.right;
            norDir = norDir.normalized;
            // The angle comes from Vector2.right, so it is 0 and the rotation resets to identity
            // each step. Translate in local space then moves along negative world x.
            float angle = Mathf.Atan2(norDir.y, norDir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            this.transform.Translate(-Time.deltaTime * 4, 0, 0);
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {

        GameObject newBoom = Instantiate(boom);
        newBoom.transform.position = transform.position;
        游戏控制中心.PlaySound("爆炸2");
        Destroy(newBoom, 0.5f);
        Destroy(gameObject);

    }
}
