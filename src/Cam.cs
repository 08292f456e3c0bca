/*
 * Each frame eases the camera toward the player's position plus cameraOffset.
 */
using UnityEngine;

public class Cam : MonoBehaviour
{
	public GameObject plr;
    public Camera cam;
    public float threshold;
    public float cameraSpeed = 0.1f;
    public Vector3 cameraOffset;
	private void Update()
    {
        Vector3 mouseWorldPosition = cam.ScreenToWorldPoint(Input.mousePosition);

        Vector3 togo = (plr.transform.position + mouseWorldPosition) / 2;

        Vector3 offsetTogo = plr.transform.position + cameraOffset;

        // cameraSpeed is the fraction of the remaining gap covered per Update, so 0.1 closes a
        // tenth of it each frame.
        Vector3 newPos = Vector3.Lerp(transform.position, offsetTogo, cameraSpeed);
        transform.position = newPos;
	}
}
