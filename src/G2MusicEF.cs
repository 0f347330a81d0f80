/*
 * Spawns a row of bars under Land. Every frame it briefly raises a random run of them with DOTween
 * to heights taken from the audio spectrum, then lets them fall to zero. It also tints each
 * pointEx entry's child images by the height of the bar at the same index.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class G2MusicEF : MonoBehaviour
{
	public Transform Point;
	public Transform Land;
	public int PointNum = 128;
	public int ShowLength = 10;                  
	int StartPoint;                                 
	int EFLength;                                   
	float cd;                                       
	public float radius = 1f;
	public float power = 1f;
	float tempScale;

	private Color showColor = new Color (1f, 1f, 1f, 1f);
	private Color closeColor = new Color (1f, 1f, 1f, 0.2f);
	public List<Transform> pointEx = new List<Transform>();
	List<Transform> PointList = new List<Transform>();
	Transform tempTransform;

	void Awake()
	{
		float PerAngel = 360f / PointNum;

		for (int i = 0; i < PointNum; i++)
		{
			Transform tempTransform = (Transform)Instantiate(Point, transform.position, Quaternion.identity);
			tempTransform.SetParent(Land);
			// Spreads the bars evenly in x from -0.4 up to just under 0.4. With 128 bars each step
			// is 0.00625.
			tempTransform.localPosition = new Vector3(-0.4f + (0.8f / PointNum) * i, 0.5f, 0.5f);
			PointList.Add(tempTransform);
		}
	}

	void Update()
	{
		//随机长度
		EFLength = ShowLength + Random.Range(0, 10);

		//随机起始点
		StartPoint = Random.Range(0, PointNum);

		//动力线
		float[] spectrum = AudioListener.GetSpectrumData(64, 0, FFTWindow.BlackmanHarris);
		// Covers 2*EFLength bars from StartPoint and wraps with Repeat. The spectrum index
		// Abs(EFLength-offset) is largest at the run's start and 0 at its middle, so with EFLength
		// 19 it reaches bin 19 of 64.
		for (int i = StartPoint; i < StartPoint + EFLength * 2; i++)
		{
			PointList[(int)Mathf.Repeat(i, PointNum)].DOKill();
			PointList[(int)Mathf.Repeat(i, PointNum)].DOScaleY(Mathf.Clamp(spectrum[Mathf.Abs(EFLength - i + StartPoint)] * 100f * power, 0f, 1.2f), 0.2f);
			PointList[(int)Mathf.Repeat(i, PointNum)].DOScaleY(0f, 0.5f).SetDelay(0.2f);

		}

		if (pointEx.Count == 0)
			return;

		for (int i = 0; i < pointEx.Count; i++)
		{
			tempTransform = PointList[i];
			tempScale = tempTransform.localScale.y;

			if (pointEx[i] != null)
				for (int j = 0; j < pointEx[i].childCount; j++)
				{
					// Child j lights once the bar's height exceeds (5-j)*0.2, so child 0 needs
					// more than 1.0 and child 4 more than 0.2.
					pointEx[i].GetChild(j).GetComponent<UnityEngine.UI.Image>().color = tempScale > (5 - j) * 0.2f ? showColor : closeColor;
				}
		}
	}
}
