using UnityEngine;

public class Spn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 100 degrees per second about z, independent of frame rate.
        transform.Rotate(0f, 0f, 100* Time.deltaTime);
    }
}
