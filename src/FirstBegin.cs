/*
 * Destroys this whole object when its child button IKnowBtn is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstBegin : MonoBehaviour {
	private Button know;
	void Awake()
	{
        know = transform.Find("IKnowBtn").gameObject.GetComponent<Button>();
		know.onClick.AddListener (OnClickKnowBtn);
	}

	void OnClickKnowBtn()
	{
        Destroy (gameObject);
	}
}
