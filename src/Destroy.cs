using UnityEngine;

public class Destroy : MonoBehaviour
{

    public float delay;

    // Start is called before the first frame update
    void Start()
    {
        // Removes this object delay seconds after Start. A delay of 0 removes it after the current
        // frame.
        Destroy(gameObject, delay);
    }


}
