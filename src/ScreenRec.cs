/*
 * Wraps a screen-recording plugin in a persistent singleton and derives a loudness figure from the
 * audio it records. StartRecoder prepares sound copying and starts recording. GetAudioBuffer
 * receives hex-encoded audio, forwards the bytes to the recorder and runs FFTDb on the first 128
 * samples to update volume. Pause, resume and stop act only while the static IsRecode flag is set.
 */
using UnityEngine;
using System;

public class ScreenRec : MonoBehaviour {

	public static ScreenRec instance ;
	public static bool IsRecode = false;
	public static bool haveViedo = false;
	int count = 1;
	int countTimer = 10;
	public float volume;

	void Awake () {
		
		// A second copy destroys its whole GameObject, so only the first instance survives scene
		// loads.
		if(instance != null)
		{
			Destroy (this.gameObject);
		}
		else 
		{
			DontDestroyOnLoad (this.gameObject);
			instance = this;

			cn.sharerec.ShareREC.setShareAfterUpload ();
				
		}

	}

	public bool IsAvailable(){
		
		return cn.sharerec.ShareREC.IsAvailable ();

	}
	public void StartRecoder(){
        haveViedo = false;

        Debug.Log ("screen recoder --->start");

		cn.sharerec.ShareREC.PrepareSoundCopying(1,44100,2048);

		cn.sharerec.ShareREC.StartRecorder();

		volume = 0;
		count = 1;
		IsRecode = true;
	}




	/// <summary>
	/// Returns n/2 values, each 10·log10 of a bin's magnitude; n must be a power of two. For
	/// example, 128 samples give nu = 7 stages and 64 values, and a magnitude of 100 gives 20.
	/// </summary>
	public double[] FFTDb( double[] source)
	{
		int n = source.Length;
		int nu = (int)(Math.Log(n) / Math.Log(2));
		int n2 = n / 2;
		int nu1 = nu - 1;
		double[] xre = new double[n];
		double[] xim = new double[n];
		double[] mag = new double[n2];
		double tr, ti, p, arg, c, s;
		for (int i = 0; i < n; i++)
		{
		    xre[i] = source[i];
		    xim[i] = 0.0f;
		}

		int k = 0;
		// Each stage combines elements n2 apart, rotating the upper one by an angle taken from the
		// bit-reversed block index, then halves n2. The pass below swaps each index with its bit
		// reversal, only when r > k so each pair swaps once, to restore natural order.
		for (int l = 1; l <= nu; l++)
		{
		    while (k < n)
		    {
		        for (int i = 1; i <= n2; i++)
		        {
		            p = BitReverse(k >> nu1, nu);
		            arg = 2 * Math.PI * p / n;
		            c = Math.Cos(arg);
		            s = Math.Sin(arg);
		            tr = xre[k + n2] * c + xim[k + n2] * s;
		            ti = xim[k + n2] * c - xre[k + n2] * s;
		            xre[k + n2] = xre[k] - tr;
		            xim[k + n2] = xim[k] - ti;
		            xre[k] += tr;
		            xim[k] += ti;
		            k++;
		        }
		        k += n2;
		    }
		    k = 0;
		    nu1--;
		    n2 = n2 / 2;
		}
		k = 0;
		while (k < n)
		{ 
		    int r = BitReverse(k, nu);
		    if (r > k)
		    {
		        tr = xre[k];
		        ti = xim[k];
		        xre[k] = xre[r];
		        xim[k] = xim[r];
		        xre[r] = tr;
		        xim[r] = ti;
		    }
		    k++;
		}
		//将数据转换为DB
		for(int i=0;i<n/2;i++){
		    mag[i] = 10*Math.Log10((float)Math.Sqrt(xre[i] * xre[i] + xim[i] * xim[i]));
		}
		return mag;
	}
	/// <summary>
	/// Reverses the low nu bits of j by peeling off the lowest bit each step: j = 6 (110) with nu =
	/// 3 gives 3 (011).
	/// </summary>
	int BitReverse(int j, int nu)
	{
		int j1;
		int j2;
		int k = j;
		int sum = 0;
		for (int i = 1; i <= nu; i++)
		{
		   j1 = k / 2;
		   j2 = 2 * j1;
		   sum = 2 * sum + k - j2;
		   k = j1;
		}
		return sum;
	}

	public void GetAudioBuffer(string buffer){
		
		Debug.Log ("GetAudioBuffer : "+buffer);

		sbyte[] data = HexByteConvert.HexStringToByteArray (buffer);
		byte[] data1 = HexByteConvert.convert (data);

		cn.sharerec.ShareREC.OfferSample (data1, 0, data1.Length);

		// Analysis runs only when count is a multiple of countTimer. The buffer must hold at least
		// 256 bytes, because 128 16-bit samples are copied out and Array.Copy throws otherwise.
		if (count%countTimer ==0) {
			count = 0;
			double[] datadb = new double[data1.Length/2];
			int j=0;
			// Each pair of bytes becomes one 16-bit sample; an odd trailing byte is ignored.
			for(int i=0;i<datadb.Length*2;i+=2){
				datadb[j] = BitConverter.ToInt16(data1,i);
				j++;
			}


			double[] data3 = new double[128];
			Array.Copy (datadb, 0, data3, 0, 128);

			double[] fftdBs = FFTDb(data3);

			double fftdbAll = 0;
			foreach (double db in fftdBs) {
				fftdbAll += db;
			}

			// A negative sum, including negative infinity from a zero-magnitude bin, is reset to
			// 0.
			if (fftdbAll < 0) {
				fftdbAll = 0;
			}



			// Average dB minus 25, scaled by 3.3: an average of 40 gives (40 - 25) × 3.3 = 49.5,
			// and anything below 25 ends at 0.
			volume = ((float)fftdbAll/fftdBs.Length - 25f)*3.3f;

			if (volume < 0) {
				volume = 0;
			}
		
		} else {
			count++;
		}

	}

	public void StopRecoder(){

        if (IsRecode) {
			Debug.Log ("screen recoder --->stop");
			cn.sharerec.ShareREC.StopRecorder();
			IsRecode = false;
			print("stop and save");
		}
	}

	public void PauseRecoder(){
		if (IsRecode) {
			cn.sharerec.ShareREC.PauseRecorder ();
		}
	}
	public void ResumeRecoder(){
		if (IsRecode) {
			cn.sharerec.ShareREC.ResumeRecorder ();
		}
	}

    public void ShareRecoder() {
        Debug.Log("screen recoder --->share");
        cn.sharerec.ShareREC.ShowShare();
    }

	/// <summary>
	/// Losing focus pauses and regaining it resumes; both do nothing when not recording.
	/// </summary>
	void OnApplicationFocus(bool focus){

		if (focus) {
			ResumeRecoder();
		} else {
			PauseRecoder ();
		}
	}

    public void Save()
    {
        haveViedo = true;
	}


    /// <summary>
    /// Deletes the last id that ListLocalVideos returns; with no videos only haveViedo is cleared.
    /// </summary>
    public void DeleteCurrent() {

        haveViedo = false;

        long[] videoids = cn.sharerec.ShareREC.ListLocalVideos();

        if (videoids != null && videoids.Length>0)
        {
            Debug.Log("视频ID"+videoids[videoids.Length - 1]);
            cn.sharerec.ShareREC.DeleteLocalVideo(videoids[videoids.Length - 1]);
        }
    }
	public long[] ListLocalVideos()
	{
		return cn.sharerec.ShareREC.ListLocalVideos();
	}


	public string GetLocalVideoPath(long videoId)
	{
		return cn.sharerec.ShareREC.GetLocalVideoPath(videoId);
	}

	public string GetLastLocalVideoPath()
	{
		long[] videoids = cn.sharerec.ShareREC.ListLocalVideos();
		
		if (videoids != null && videoids.Length>0)
		{
			return GetLocalVideoPath(videoids[videoids.Length - 1]);
		}
		return string.Empty;
	}

	public static void ClearCache()
	{
		cn.sharerec.ShareREC.ClearCache();
	}


	public static void DeleteLocalVideo(long videoId)
	{
		cn.sharerec.ShareREC.DeleteLocalVideo(videoId);
	}

	public void ShowLocalVideos()
	{
		cn.sharerec.ShareREC.ShowLocalVideos();
	}

	public void ShowLastVideos()
	{
		cn.sharerec.ShareREC.ShowLastVideo();
	}
    
	public void ShowShare()
	{
        cn.sharerec.ShareREC.ShowShare();
	}

}
