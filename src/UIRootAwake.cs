using TJSdk.Tools;
using TJSdk.model;
using TJSdk.Ads;
using UnityEngine;

public class UIRootAwake : MonoBehaviour
{
    public bool isSpringMode;//判断是否是弹窗模式

    public static UIRootAwake instance;


    /// <summary>
    /// Awake runs before any Start, so the SDK is set up before other scripts' Start methods.
    /// </summary>
    private void Awake()
    {
        instance = this;
        TJSDK.Instance.Setup();

    }
    // Use this for initialization
    void Start()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
