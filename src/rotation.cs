using UnityEngine;

public class rotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {   

    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the local Z axis at 100 degrees per second, independent of frame rate.
        transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
}
