/*
 * Handles collisions for one of the monster's feet. It reads openattack from the parent 大长脚怪物, so
 * it must sit under one, and each matching check below applies independently.
 */
using UnityEngine;

public class 猪脚 : MonoBehaviour
{
    public GameObject 受伤特效;
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.name.Contains("大白鸟") && this.transform.parent.GetComponent<大长脚怪物>().openattack)
        {
            GameObject newhurt = Instantiate(受伤特效);
            newhurt.transform.position = other.transform.position;
            Destroy(newhurt, 0.2f);
            other.gameObject.GetComponent<白鸟>().游戏控制中心.PlaySound("拳头");
        }
        if (other.gameObject.GetComponent<Drag>())
        {

            // Any Drag object gets stoptime 100 regardless of openattack.
            other.gameObject.GetComponent<Drag>().stoptime = 100f;
        }
        if (other.gameObject.name.Contains("难民营"))
        {

            // Each contact takes 30 from 难民营 and 100 from 房檐.
            other.gameObject.GetComponent<招募>().health -= 30;
        }
        if (other.gameObject.name.Contains("房檐"))
        {
            other.gameObject.GetComponent<房檐>().gethurt(100);
        }
    }
}
