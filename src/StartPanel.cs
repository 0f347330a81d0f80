/*
 * Splash screen. OnInit hides the start button and schedules background music after two seconds.
 * It tweens the progress slider to full over five seconds, then fades the slider out, creates
 * MainPanel and hides itself. Meanwhile Update fades the logo in and fills the spring text from a
 * running timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class StartPanel : PanelLogic
{
    Slider progressSlider;
    Button start;
    Image springText;
    public float timer = 0;
    Image image1;
    const float RAMP_RATE = 127.5f;
    Image earPhone;
    Text text;
    char[] chars;
    float timerText;
    int appearTimes;
    Image logo;

    public StartPanel() : base("StartPanel")
    {
    }
    
    protected override void OnInit()
    {
        InitUI();
          progressSlider = gameObject.FindChild<Slider>("ProgressSlider");
          start = gameObject.FindChild<Button>("Start");
          start.gameObject.SetActive(false);
        base.OnInit();
       
          // Music starts only if no main clip is already set; the timer name is shared with
          // OnClose, which cancels it.
          TimerManager.AddDelayTimer("DelayplayerBG",2f,(object[] args)=> 
          {
                  var sound = SoundControl.Instance.GetMainClip();
                  if (sound == null)
                  {
                      SoundControl.Instance.PlaySoundBG("BGM" + 1);//开始配乐
                  }
          });

          progressSlider.DOValue(1, 5f)
              .OnComplete(delegate
              {
                  // The fade takes 0.4 s, so MainPanel appears about 5.4 s after init.
                  progressSlider.GetComponent<CanvasGroup>().DOFade(0, 0.4f).OnComplete(delegate
                  {
                      UIManager.CreatePanel<MainPanel>();
                      HideSelf();
                  });
              });
    }

    void InitUI()
    {
        image1 = transform.Find("Image (1)").GetComponent<Image>();
        image1.color = new Color(image1.color.r,image1.color.g,image1.color.b,0);

        logo = gameObject.FindChild("logo").GetComponent<Image>();
        springText = gameObject.FindChild("springtext").GetComponent<Image>();

        earPhone = transform.Find("Image (2)").GetComponent<Image>();
        earPhone.color = new Color(earPhone.color.r, earPhone.color.g, earPhone.color.b, 0);

        text = transform.Find("Text").GetComponent<Text>();
        chars = content.ToCharArray();

    }

    string content = "请佩戴耳机享受最佳体验";
    float TEXT_RATE = 5.5f;
    private void Update()
    {
      
        // From 0 to 2 s the alpha is timer*127.5/255, that is timer/2: 0.5 at 1 s and fully opaque
        // at 2 s. The RGB comes from image1.
        if (timer <= 2f && timer >= 0)
        {
            logo.GetComponent<Image>().color = new Color(image1.color.r, image1.color.g, image1.color.b, timer * RAMP_RATE / 255f);
        }
        else if (timer > 2f && timer <= 4f)
        {
            // Between 2 and 4 s the fill grows from 0 to 1, for example 0.5 at 3 s.
            springText.fillAmount = (timer -2) * 0.5f;
        }
        else if (timer > 5f)
        {

        }



        timer += Time.deltaTime;

    }

    protected override void OnOpen(object[] showParams)
    {
        base.OnOpen(showParams);

    }

    protected override void OnClose(bool pushSelf)
    {
        TimerManager.Destroy("DelayplayerBG");
    }

}
