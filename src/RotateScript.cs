/*
 * Spins the object Speed degrees about z each frame, so the spin rate follows the frame rate.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
    public float Speed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, Speed);
    }
}
