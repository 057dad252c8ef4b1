/*
 * Handles collisions for a limb of 白鸟. During a kick it hits 长脚大怪 with a short effect, a sound and
 * 300 damage; any contact breaks a block, and any other 猪的基础 object takes 100 damage.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class 脚 : MonoBehaviour
{
    public GameObject 受伤特效;

    private void OnCollisionEnter2D(Collision2D other)
    {
        // The parent must have a 白鸟 component; openattack limits this damage to kicks.
        if (other.gameObject.name.Contains("长脚大怪")&&transform.parent.GetComponent<白鸟>().openattack)
        {
            GameObject temp = GameObject.Instantiate( 受伤特效);
            temp.transform.position = other.transform.position;
            // The hit effect is placed on the struck object and removed after 0.2 s.
            Destroy(temp,0.2f);
            other.gameObject.GetComponent<大长脚怪物>().游戏控制中心.PlaySound("拳头");
            other.gameObject.GetComponent<大长脚怪物>().gethurt(300);
        }

        // This check is not limited to kicks, so any foot or hand contact breaks a block.
        if (other.gameObject.GetComponent<block>())
        {
            other.gameObject.GetComponent<block>().nowstate = 100;
            other.gameObject.GetComponent<block>().坏了();
        }

        if (other.gameObject.GetComponent<猪的基础>()&&!other.gameObject.name.Contains("长脚大怪"))
        {
            other.gameObject.GetComponent<猪的基础>().gethurt(100);
        }
    }
}
