/*
 * Drives the level's UI: pausing with the side menu, sliding the shop panel, showing the end menu
 * with the stored score, buying a roof through GameCenter, and loading scenes whose names follow a
 * prefix-dash-number pattern. setscore keeps noscore current so that over can show it later.
 * GameCenter is looked up by object name in Start, so BuyProtect relies on Start having run.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ui界面 : MonoBehaviour
{
    public GameObject 暂停按钮;
    public GameObject 背景, 侧菜单, 界面;
    public 数字 展示总分;

    public bool isshow;


    public int noscore;
    public GameObject 过关菜单;
    public 数字 结束总分;
    public GameObject 过关的下一关按钮;
    public GameObject 商店;
    public GameObject 房檐;


    public GameCenter 游戏控制中心;
    public void 出现和消失(GameObject zi)
    {
        if (!zi.activeSelf)
        {
            zi.SetActive(true);
        }
        else
        {
            zi.SetActive(false);
        }
    }
    public void seletlevel(int level)
    {
        Time.timeScale = 1;
        // Keeps the part before the first '-' and appends the level, so scene "A-3" with level 5
        // loads "A-5". timeScale is reset first because pausing sets it to 0 and the new scene
        // would otherwise start frozen.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name.Split('-')[0] + "-" + level.ToString());
    }
    public void BuyProtect()
    {
        Vector3 app = GameObject.Find("碗").transform.position;
        if (游戏控制中心.花钱(app, 100000, 3, 1))
        {
            GameObject newy = Instantiate(房檐);
            newy.transform.position = app + new Vector3(0, 10, -0.1f);
            // The name must be exactly "房檐" because the monster finds roof targets with
            // GameObject.Find by that name.
            newy.name = "房檐";

            游戏控制中心.是否有房檐 = true;
        }

    }
    public void ShowShop()
    {
        if (商店.GetComponent<RectTransform>().anchoredPosition.y != 0)
        {
            // Toggles the shop between y=0 and y=68 over 0.3s. Any y other than 0, including a
            // point mid-tween, sends it to 0.
            商店.GetComponent<RectTransform>().DOAnchorPos(new Vector2(349, 0), 0.3f);
        }
        else
        {
            商店.GetComponent<RectTransform>().DOAnchorPos(new Vector2(349, 68), 0.3f);

        }
    }
    public void over(bool win)
    {
        过关菜单.SetActive(true);
        结束总分.SetNumber(noscore);
        暂停按钮.SetActive(false);
        if (!win)
        {
            // The next-level button is only ever hidden here, so a win relies on it already being
            // active.
            过关的下一关按钮.SetActive(false);
        }
    }
    public void quit()
    {
        Application.Quit();
    }
    public void nextlevel()
    {
        Time.timeScale = 1;
        Scene currentScene = SceneManager.GetActiveScene();//获取当前场景；
        string[] parts;

        parts = currentScene.name.Split('-');
        // "A-3" loads "A-4". A name without '-' or with a non-numeric second part makes this
        // throw.
        SceneManager.LoadScene(parts[0] + "-" + (int.Parse(parts[1]) + 1).ToString());
    }
    public void setscore(int score)
    {
        展示总分.SetNumber(score);
        noscore = score;
    }
    public void click()
    {
        isshow = !isshow;
        // Each call flips between paused (0) and running (1). isshow tracks the same toggle, so
        // the side menu shows only while paused.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
        界面.SetActive(true);
        if (isshow)
        {
            侧菜单.SetActive(true);
        }
        else
        {
            侧菜单.SetActive(false);
        }

    }
    public void restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    // Start is called before the first frame update
    void Start()
    {
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
