/*
 * Shows a live feed from the device's second camera on this object's Image and toggles it on
 * click. Every instance shares one WebCamTexture through a static field; it is created on the
 * first successful enable and afterwards only played or stopped. sps[0] marks the on state and
 * sps[1] the off state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class PhoneCamera : MonoBehaviour,IPointerClickHandler {
    private static WebCamTexture _webCam;
    public bool IsOpen = false;
    private Image imager;
    public Image onoffImg;
    public Sprite[] sps;
    public GUITexture cameraTexture;
    public Renderer cubeRender;

    public void FirstRun()
    {
        Debug.Log("PhoneCamera FirstRun");
        imager.color = Color.black;
        onoffImg.sprite = sps[1];
        IsOpen = false;
        if (_webCam != null)
        {
            _webCam.Stop();
        }
    }
    void Awake()
    {
    }
    void OnEnable() {
        imager = GetComponent<Image>();
        play();

    }

    private void play()
    {

        WebCamDevice[] devices = WebCamTexture.devices;
        // With fewer than two devices the feed is never set up and IsOpen stays false. Switch will
        // then only change the image colour and sprite.
        if (devices.Length < 2)
        {
            return;
        }
        string DeviceName = devices[1].name;
        if (_webCam == null)
            _webCam = new WebCamTexture(DeviceName, 640, 480, 12);
        imager.material.mainTexture = _webCam;
        imager.color = Color.white;
        onoffImg.sprite = sps[0];
        _webCam.Play();

        IsOpen = true;
        
    }

    void OnDisable()
    {
        if (_webCam != null)
        {
            _webCam.Stop();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Switch();
    }

    public void Switch()
    {
        if (IsOpen)
        {

            imager.color = Color.black;
            if (_webCam != null)
            {
                _webCam.Stop();
            }
            onoffImg.sprite = sps[1];
            IsOpen = false;
            
        }
        else
        {
            imager.color = Color.white;
            onoffImg.sprite = sps[0];
            if (_webCam != null)
            {
                _webCam.Play();
            }
            IsOpen = true;
        }
    }

}
