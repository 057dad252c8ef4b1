/*
 * Hides the system cursor and moves a UI image to the mouse's screen position each frame, showing
 * 拳头 while the left button is pressed and 手指 after release.
 */
using UnityEngine;
using UnityEngine.UI;

public class 手 : MonoBehaviour
{
    public Sprite 拳头;
    public Sprite 手指;
    void Start()
    {
        Cursor.visible = false;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 screenPoint= new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        GetComponent<RectTransform>().position = screenPoint;
        if (Input.GetMouseButtonDown(0))
        {
            GetComponent<Image>().sprite = 拳头;
        }

        if (Input.GetMouseButtonUp(0))
        {
            GetComponent<Image>().sprite = 手指;
        }
    }
}
