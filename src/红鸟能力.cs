/*
 * After launch, the first mouse click while Drag.canuseability holds replaces the bird with a
 * BigBird at the same position.
 */
using UnityEngine;

public class 红鸟能力 : MonoBehaviour {
    public GameObject BigBird;
    public bool use = false;
    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if (!use && GetComponent<Drag>().isshoot && GetComponent<Drag>().canuseability)
            {
                GameObject temp = Instantiate(BigBird);
                temp.transform.position = transform.position;
                use = true;
                Destroy(gameObject);
            }
        }
    }
}
