/*
 * Shows the frames counted in each window; resetting t to timeScale keeps a window near one real
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
	private Text fpsShow;
	int fps;
	float t=1;


	void Awake()
	{
		fpsShow = GetComponent<Text> ();
	}

	void  Update()
	{
		transform.SetAsLastSibling();

		if ( (t-=Time.deltaTime)>0 )
		{
			fps++;
		}
		else
		{
			fpsShow.text = fps.ToString()+" fps";
			fps = 0;
			t = Time.timeScale;
		}
	}
}
