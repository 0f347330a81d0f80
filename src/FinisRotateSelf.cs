/*
 * Spins the object every frame; when something enters its trigger, it rises two units over 0.3
 * seconds and is destroyed 0.4 seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class FinisRotateSelf : MonoBehaviour {
	public const float ROTATE_SPEED = 5;

	private float timer;
	private bool timerStart;

	// Update is called once per frame
	void Update ()
	{
		if (timerStart)
		{
			timer += Time.deltaTime;
			if (timer >= 0.4f)
			{
				Destroy(gameObject);
			}
		}
		
		// Turns a fixed 5 degrees per frame, not scaled by deltaTime.
		gameObject.transform.Rotate(new Vector3(0, 1, 0), ROTATE_SPEED);
	}

	void OnTriggerEnter(Collider other) {
		gameObject.transform.DOMoveY(gameObject.transform.position.y + 2, 0.3f);
		timerStart = true;
	}
}
