/*
 * Each frame drifts the camera toward the midpoint between the player and the mouse's world point,
 * clamped on each axis to within threshold units of the player.
 */
using UnityEngine;

public class MenuCam : MonoBehaviour
{
    [SerializeField] public Camera cam;
    [SerializeField] public Transform player;
    [SerializeField] public float threshold;

	private void Update()
    {
		Vector3 mouseWorldPosition = cam.ScreenToWorldPoint(Input.mousePosition);
		Vector3 togo = (player.position + mouseWorldPosition) / 2;
		Vector3 newPos = new Vector3(Mathf.Clamp(togo.x, -threshold + player.position.x, threshold + player.position.x),
			Mathf.Clamp(togo.y, -threshold + player.position.y, threshold + player.position.y), togo.z);
		// Covers 3% of the remaining distance per frame, which smooths the drift.
		togo = Vector3.Lerp(transform.position, newPos , 0.03f);
		transform.position = togo;
	}
}
