/*
 * Drives the player character from microphone volume, screen-recording volume or the W/S keys.
 * Loud input gives a large jump, quieter input a small one, and silence lets the character fall
 * under gravity. Update picks the jump state through named TimerManager timers, and FixedUpdate
 * eases the RectTransform toward the matching height. Collisions with the Floor, Die and Win
 * layers reset the state, open a revive or game-over panel, or end the level.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	/// <summary>
	/// Counts the revives used in score mode; a Die collision allows another only while this is
	/// below 3.
	/// </summary>
	public int scoreReviveCount;

	public float smallJumpVoiceValue = 20;
	public float largeJumpVoiceValue = 60;
	public float smallJumpHeightValue = -50;
	public float largeJumpHeightValue = 200;
	/// <summary>
	/// The FlyOffSet timer flips this sign every 0.5 s, so the target height bobs by ±10.
	/// </summary>
	public float flyOffSet = 10;
	private float targetX = -400;

	public enum JumpState
	{
		underGround,
		smallJump,
		largeJump,
		down
	}
	
	public JumpState currentJumpState = JumpState.underGround;
	private FrontCollider frontCollider;


	public Vector2 disGra;
	Vector3 m_pos;
	bool AtGround = false;
	private RectTransform rectTransform;
	private Rigidbody2D m_rigidbody;
	private MicroPhoneInput1 input;

	void Start () {
		m_rigidbody = GetComponent<Rigidbody2D>(); 
		input = Camera.main.GetComponent<MicroPhoneInput1>();
		rectTransform = GetComponent<RectTransform>();

		frontCollider = this.gameObject.FindChild<FrontCollider>("FrontCollider");


        TimerManager.AddTimerRepeat("FlyOffSet", 0.5f, (args) => 
        {
            flyOffSet = -flyOffSet;
        });

        // Falls back to the Default skin folder when the used skin has no template.
        var skinTemplate = TemplateManager.GetTemplateData<SkinInfoData>().GetTemplate(Player.main.UsedSkin);
        string skin;
        if (skinTemplate == null)
            skin = "Default";
        else
            skin = skinTemplate.SkinRoot;

        // Loads asynchronously, and fm stays null until this callback runs, which is why every
        // animation change checks it first.
        ResourceManager.LoadGameObject(string.Format("Skin/{0}/Skin", skin), (GameObject obj) => 
        {
            GameObject gameObj = Instantiate(obj);
            gameObj.transform.AttachTo(transform);
            fm = gameObj.GetComponent<FrameMovie>();
        });
    }

    private void OnDestroy()
    {
        // Stops the microphone only when it is the volume source; while recording, volume comes
        // from ScreenRec instead.
        if (input != null && !Player.main.isRecording)
            input.StopMicroRecord();
        TimerManager.Destroy("FlyOffSet");
    }

    public float inputVolume
    {
        get
        {
            if (!Player.main.isRecording)
                return input.Volume * 3f;
            else
                return ScreenRec.instance.volume * 2f;
        }
    }


	/// <summary>
	/// The Test delay timer sets this true 0.2 s after jump-level input first arrives. Jump states
	/// are entered only once it is true, and the CheckDown timer clears it.
	/// </summary>
	bool jumpHelper = false;

	void Update()
	{
        if (Player.main.isPausing)
            return;

		// The saved inputOffset shifts the threshold: 0.5 leaves it at 60, 1.0 raises it to 65 and
		// 0 lowers it to 55.
		if (inputVolume >= largeJumpVoiceValue + ((float)Player.main.inputOffset - 0.5f) * 10f || Input.GetKey(KeyCode.W))
		{
			if (!jumpHelper && !TimerManager.IsHaveTimer("Test"))
				TimerManager.AddDelayTimer("Test", 0.2f, (ags) => 
				{
					jumpHelper = true;
				});

			// A falling character cannot start a new jump until a Floor collision sets
			// underGround.
			if (jumpHelper && currentJumpState != JumpState.down)
			{
				currentJumpState = JumpState.largeJump;
                TimerManager.Destroy("CheckDown");
                // Turning gravity off lets FixedUpdate alone set the height, and cancelling
                // CheckDown stops a pending fall from overriding the jump.
                m_rigidbody.gravityScale = 0;
                if (fm != null)
                    fm.AniState = AniState.up;
            }
		}
		else if (inputVolume >= smallJumpVoiceValue + ((float)Player.main.inputOffset - 0.5f) * 10f || Input.GetKey(KeyCode.S))
		{
			if (!jumpHelper && !TimerManager.IsHaveTimer("Test"))
				TimerManager.AddDelayTimer("Test", 0.2f, (ags) => 
				{
					jumpHelper = true;
				});

			if (jumpHelper && currentJumpState != JumpState.down)
			{
				currentJumpState = JumpState.smallJump;
                TimerManager.Destroy("CheckDown");
                m_rigidbody.gravityScale = 0;
                if (fm != null)
                    fm.AniState = AniState.up;
            }
		}
		else
		{
			// Silence starts one 0.1 s CheckDown timer, and only from a jump state. If input
			// returns before the timer fires, the jump branches destroy it and the jump goes on.
			if (!TimerManager.IsHaveTimer("CheckDown"))
				if (currentJumpState == JumpState.smallJump || currentJumpState == JumpState.largeJump)
				{
					// Cancels a pending Test timer so that jumpHelper is not set again after the
					// fall begins.
					TimerManager.Destroy("Test");
					TimerManager.AddDelayTimer("CheckDown", 0.1f, (args) =>
					{
						jumpHelper = false;
						currentJumpState = JumpState.down;
						m_rigidbody.gravityScale = 1f;
                        if (fm != null)
                            fm.AniState = AniState.down;
                    });

				}
		}
	}




	Vector3 m_position;

    public FrameMovie fm;

	void FixedUpdate()
	{

        if (Player.main.isPausing)
            return;

        switch (currentJumpState)
		{
                
			case JumpState.underGround:
				break;
			case JumpState.down:
				break;
			//小小小小小小小小小小小
			case JumpState.smallJump:

                // If the front collider reports that the character cannot move in x, only y is
                // eased and x keeps its current value.
                if (frontCollider.canMoveX)
                {
				    m_position = rectTransform.anchoredPosition3D;
				    m_position.x = targetX;
				    m_position.y = smallJumpHeightValue + flyOffSet;
                    // Each physics step moves 5% of the remaining distance. Easing from y=0 toward
                    // 200 gives 10 after one step, then 19.5.
                    rectTransform.anchoredPosition3D = Vector3.Lerp(rectTransform.anchoredPosition3D, m_position, 0.05f);
                }
                else
                {
                    m_position = rectTransform.anchoredPosition3D;
                    m_position.y = smallJumpHeightValue + flyOffSet;
                    rectTransform.anchoredPosition3D = Vector3.Lerp(rectTransform.anchoredPosition3D, m_position, 0.05f);
                }


				break;
				//大大大大大大大大大大大大大
			case JumpState.largeJump:
               
                if (frontCollider.canMoveX)
                {
				    m_position = rectTransform.anchoredPosition3D;
				    m_position.x = targetX;
				    m_position.y = largeJumpHeightValue + flyOffSet;
				    rectTransform.anchoredPosition3D = Vector3.Lerp(rectTransform.anchoredPosition3D, m_position, 0.05f);
                }
                else
                {
                    m_position = rectTransform.anchoredPosition3D;
                    m_position.y = largeJumpHeightValue + flyOffSet;
                    rectTransform.anchoredPosition3D = Vector3.Lerp(rectTransform.anchoredPosition3D, m_position, 0.05f);
                }


                break;
        }
        
	}




    private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer("Floor"))
		{
			currentJumpState = JumpState.underGround;


            if (fm != null)
                fm.AniState = AniState.run;

        }
		if (coll.gameObject.layer == LayerMask.NameToLayer("Die"))
		{
			Player.main.isPausing = true;
            if (fm != null)
                fm.AniState = AniState.stand;
			SoundControl.Instance.PauseBG();

			GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>();

			if (gamePanel != null)
			{
                // Normal mode offers a revive only when GamePanel's savedTime is nonzero, and
                // score mode allows three. Otherwise the score is taken and the game-over panel
                // opens.
                if (gamePanel.savedTime != 0f && Player.main.gameMode == GameMode.normal)
                {
                    UIManager.CreatePanel<RevivePanel>();
                }
                else if (Player.main.gameMode == GameMode.score && scoreReviveCount < 3)
                {
                    scoreReviveCount++;
                    UIManager.CreatePanel<RevivePanel>();
                }
                else
                {
                    GamePanel game = UIManager.GetPanelScript<GamePanel>();
                    if (game != null)
                        game.GetGameScore();
                    UIManager.CreatePanel<GameoverPanel>(true, new object[1] { true });

                }


                
			}
           

            // Deactivating the object rather than destroying it means OnDestroy does not run here.
            gameObject.SetActive(false);
		}

		if (coll.gameObject.layer == LayerMask.NameToLayer("Win"))
		{
			// A win pauses play, sets isWin and opens the same game-over panel, with the same
			// argument, as a final death.
			Player.main.isPausing = true;
			Player.main.isWin = true;
			SoundControl.Instance.PauseBG();
			if (fm != null)
				fm.AniState = AniState.stand;

            GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>();
            if (gamePanel != null)
                gamePanel.GetGameScore();
            UIManager.CreatePanel<GameoverPanel>(true, new object[1]{ true });
		}
	}
}
