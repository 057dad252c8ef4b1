/*
 * Seats a bird on the slingshot and redraws the two rubber bands every frame. SetBird marks the
 * bird on the shared GameCenter and starts 鸟上架的动画. That coroutine waits out any upward hop, then
 * starts 鸟的轨迹 and waits on the 鸟到目标 flag until the bird has arced onto the seat point. Once
 * seated, it freezes the bird and tells GameCenter that a shot is ready. Update draws both bands
 * from their anchors to 皮筋连接点.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class 弹弓 : MonoBehaviour
{
    public LineRenderer RightPoint;//连接到弹弓右边的线
    public LineRenderer LeftPoint;//连接到弹弓坐标的线
    public GameObject Bird;//放在弹弓上的小鸟
    public Drag drag;
    public Vector3 皮筋连接点;
    public GameObject 垫垫;//弹弓上面的垫子
    public Vector3 circlecenter;//用于放鸟的中心圆

    public GameCenter 游戏控制中心;

    public bool 鸟到目标;
    // Start is called before the first frame update
    void Start()
    {
        游戏控制中心 = GameObject.Find("GameCenter").GetComponent<GameCenter>();
        RightPoint = GameObject.Find("Right").GetComponent<LineRenderer>();
        LeftPoint = GameObject.Find("Left").GetComponent<LineRenderer>();
       // Child 1 is the seat point: the band joint and circlecenter both start there, and the bird
       // is later snapped onto it.
       皮筋连接点 = transform.GetChild(1).position;
       circlecenter =transform.GetChild(1).position;
    }

    public void SetBird(GameObject bird)
    {
        if (bird!=null)
        {
            游戏控制中心.正在发射的鸟 = bird;
            // god stays true for the whole loading sequence and is cleared only at its final step.
            游戏控制中心.正在发射的鸟.GetComponent<Drag>().god = true;
            StartCoroutine("鸟上架的动画", bird);
        }

    }

    IEnumerator 鸟的轨迹(GameObject bird)
    {
        float t = 0;
        float a = transform.GetChild(1).position.x - bird.transform.position.x;
        Vector3 start = bird.transform.position;
        Vector3 end = transform.GetChild(1).position;
        // a is the horizontal gap to the seat, so the control point sits halfway across and 1.5
        // above the seat; with the bird at x -2 and the seat at x 2, a is 4 and the control
        // point's x is 0.
        Vector3 center = new Vector3(end.x-a/2, end.y+1.5f, end.z );
        DOTween.To(
           () => t,
            x => t = x,
            1,
           1
           ).SetEase(Ease.Linear);
        while (t<1 && bird!=null)
        {
            bird.transform.position = MyTools.GetBezierPoint(t, start, center, end);
            yield return new WaitForSeconds(0.01f);
        }
        鸟到目标 = true;
    }

    IEnumerator 鸟上架的动画(GameObject bird)
    {
        // Polls every 0.1 s while the bird is still moving up and to the right in a hop that has
        // not finished.
        while (bird.GetComponent<Rigidbody2D>().velocity.x>0 && bird.GetComponent<Rigidbody2D>().velocity.y > 0&&bird.GetComponent<Drag>().jumping&&!bird.GetComponent<Drag>().jumpover)
        {
           
            yield return new WaitForSeconds(0.1f);


        }

        bird.transform.rotation = Quaternion.Euler(0, 0, 0);
        bird.transform.DORotate(new Vector3(0, 0, 360), 1,RotateMode.FastBeyond360);
        StartCoroutine(鸟的轨迹(bird));
        while (鸟到目标==false)
        {
            yield return new WaitForSeconds(0.01f);
        }
        鸟到目标 = false;
        // Snapped exactly, since the last sampled t may stop short of 1.
        bird.transform.position = transform.GetChild(1).position;
        
        bird.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        yield return new WaitForSeconds(0);
        
        drag = bird.GetComponent<Drag>();
        Bird = bird;
        bird.GetComponent<Drag>().放鸟点 = transform.GetChild(1).gameObject;
        bird.GetComponent<Drag>().是否上膛 = true;
        
        游戏控制中心.isblank = false;
        游戏控制中心.prepare = true;
        游戏控制中心.正在发射的鸟.GetComponent<Drag>().god = false;
    }
    // Update is called once per frame
    void Update()
    {
        float offsetx = 0;
        // With no bird seated, the band ends sit 0.2 apart instead of meeting at one point.
        if (Bird == null)
        {
            offsetx = 0.1f;
        }

        RightPoint.SetPosition(0, RightPoint.transform.position);
        RightPoint.SetPosition(1, new Vector3(皮筋连接点.x-offsetx, 皮筋连接点.y, 皮筋连接点.z));
        // Width is 0.18 minus 0.08 per unit between the joint and the slingshot: 0.18 at rest, 0.1
        // at one unit.
        RightPoint.startWidth = 0.1f + 0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点);
        RightPoint.endWidth = 0.1f + 0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点);


        LeftPoint.SetPosition(0, LeftPoint.transform.position);
        LeftPoint.SetPosition(1, new Vector3(皮筋连接点.x+offsetx, 皮筋连接点.y, 皮筋连接点.z));
        LeftPoint.startWidth = 0.1f + 0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点);
        LeftPoint.endWidth = 0.1f + 0.08f - 0.08f * Vector2.Distance(transform.position, 皮筋连接点);

    }
}
