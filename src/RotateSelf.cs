using UnityEngine;

/// <summary>
/// Rotation is applied per frame rather than per second, so spin speed follows the frame rate.
/// </summary>
public class RotateSelf : MonoBehaviour {
    public float speed = 5f;
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.forward * speed);
	}
}
