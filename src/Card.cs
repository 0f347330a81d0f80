/*
 * Writes UtilTools.GetCard's value for the given index into the child Index text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour {
	int index;
	public void Init(int _index)
	{
		index = _index;
		gameObject.FindChild<Text>("Index").text = UtilTools.GetCard(_index).ToString();
	}

	void Start()
	{

	}
	void Update()
	{

	}
}
