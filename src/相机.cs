/*
 * Moves the orthographic camera in FixedUpdate. While GameCenter's 白斩鸡 exists, the camera zooms
 * out toward size 9, follows that object's x and skips all other handling. Otherwise, while
 * control is allowed and both the slingshot and the enemy center exist, the scroll wheel zooms and
 * a right-button drag pans, with the background moving at a tenth of the speed. After a drag ends,
 * the pan glides to a stop. The camera is held between 2 units left of the slingshot and 4 units
 * right of the enemy center, widened by widthadd.
 */
using UnityEngine;

public class 相机 : MonoBehaviour
{
    public GameObject 弹弓;
    public float distance;
    public GameObject 背景;
    /// <summary>
    /// x widens the left limit and y widens the right limit.
    /// </summary>
    public Vector2 widthadd = Vector2.zero;//控制移动
    public float currentdistance;
    public GameCenter 游戏控制中心;//直接获取弹弓当前x方向坐标
    public GameObject 怪物中点;
    public float mousex;//鼠标移动量
    public float mouseoffset;
    public float beforemousepos;//鼠标之前位置
    // Start is called before the first frame update
    void Start()
    {
        mousex = 0;
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        背景 = GameObject.Find("背景会动的树");
        弹弓 = GameObject.Find("弹弓");
        怪物中点 = GameObject.Find("EnemyPoint");
    }

    void FixedUpdate()
    {

        if (游戏控制中心.白斩鸡!=null)
        {
            if (GetComponent<Camera>().orthographicSize < 9)
            {
                GetComponent<Camera>().orthographicSize += 0.05f;
              // Orthographic size is half the view height, so raising y by the same 0.05 keeps the
              // bottom edge (y minus size) in place.
              transform.position += new Vector3(0,0.05f, 0);
            }
          
            transform.position = new Vector3(游戏控制中心.白斩鸡.transform.position.x, transform.position.y, transform.position.z);
            return;
           
        }

        if (游戏控制中心.cancontrol && 游戏控制中心.弹弓!=null&& 游戏控制中心.EnemyCenter!=null)
        {
            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                // Zoom moves freely between sizes 3 and 9. At or past a limit, only scrolling back
                // inside is accepted. One scroll step can overshoot a limit.
                if (GetComponent<Camera>().orthographicSize < 9 && GetComponent<Camera>().orthographicSize > 3)
                {
                    GetComponent<Camera>().orthographicSize -= Input.GetAxis("Mouse ScrollWheel");
                    transform.position -= new Vector3(0, Input.GetAxis("Mouse ScrollWheel"), 0);
                }
                else if (GetComponent<Camera>().orthographicSize >= 9 && Input.GetAxis("Mouse ScrollWheel") > 0)
                {
                    GetComponent<Camera>().orthographicSize -= Input.GetAxis("Mouse ScrollWheel");
                    transform.position -= new Vector3(0, Input.GetAxis("Mouse ScrollWheel"), 0);
                }
                else if (GetComponent<Camera>().orthographicSize <= 3 && Input.GetAxis("Mouse ScrollWheel") < 0)
                {
                    GetComponent<Camera>().orthographicSize -= Input.GetAxis("Mouse ScrollWheel");
                    transform.position -= new Vector3(0, Input.GetAxis("Mouse ScrollWheel"), 0);
                }
            }

            if (Input.GetMouseButton(1)&& !游戏控制中心.ispressbird)
            {
                // Pixel delta since the last step divided by 100: a 50-pixel drag moves the camera
                // 0.5 units the other way and the background 0.05.
                mousex = (Input.mousePosition.x - beforemousepos) / 100;
                mouseoffset = mousex;
                游戏控制中心.movecamera = true;
                // The limits are tested before the move, so a single step can carry the camera
                // slightly past them.
                if (transform.position.x - 游戏控制中心.弹弓.transform.position.x >= -2 - widthadd.x && transform.position.x - 游戏控制中心.EnemyCenter.transform.position.x <= 4 + widthadd.y)
                {
                   transform.Translate(new Vector3(-mousex, 0, 0));
                   背景.transform.Translate(new Vector3(-mousex / 10, 0, 0));
                    
                }
            }

            else if (transform.position.x - 游戏控制中心.弹弓.transform.position.x < -2 - widthadd.x)
            {
                mouseoffset = 0;

                transform.Translate(new Vector3(0.1f, 0, 0));
            }
            else if (transform.position.x - 游戏控制中心.EnemyCenter.transform.position.x > 4 + widthadd.y)
            {
                mouseoffset = 0;
                transform.Translate(new Vector3(-0.1f, 0, 0));
            }
            else if (!游戏控制中心.ispressbird)
            {
                mousex = 0;
                // mouseoffset loses 10% per step, for example 0.5, 0.45, 0.405, giving a glide
                // after release.
                mouseoffset = Mathf.Lerp(mouseoffset, mousex, 0.1f);
                if (transform.position.x - 游戏控制中心.弹弓.transform.position.x >= -2 - widthadd.x && transform.position.x - 游戏控制中心.EnemyCenter.transform.position.x <= 4 + widthadd.y)
                {

                    transform.Translate(new Vector3(-mouseoffset, 0, 0));
                    背景.transform.Translate(new Vector3(-mouseoffset / 10, 0, 0));
                }
            }

            if (Input.GetMouseButtonUp(1))
            {
                mousex = 0;
            }
            // Stored on every step, not only while dragging, so the first step of a new drag
            // measures from the previous step.
            beforemousepos = Input.mousePosition.x;


        }



    }
}
