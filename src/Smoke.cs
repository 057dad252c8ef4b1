/*
 * Makes a smoke puff that spins once and shrinks to nothing over 3 seconds while drifting, then
 * destroys itself.
 */
using DG.Tweening;
using UnityEngine;

public class Smoke : MonoBehaviour
{
    void Start()
    {
        transform.DORotate(new Vector3(0, 0, 360), 3, RotateMode.FastBeyond360);
        transform.DOScale(Vector3.zero, 3);
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        // It moves along its own x axis at 0.2 units per second, so the drift curves as the puff
        // rotates.
        transform.Translate(Time.deltaTime / 5, 0, 0);
    }
}
