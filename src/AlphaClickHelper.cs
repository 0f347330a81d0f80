/*
 * Makes the attached Image accept pointer hits only on pixels whose alpha is at least 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AlphaClickHelper : MonoBehaviour ,IPointerDownHandler
{
	public Image image;

	void Start () {


		image = GetComponent<Image> ();

		image.alphaHitTestMinimumThreshold = 0.5f;
	}
	
	void Update () {
	
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		
	}
}
