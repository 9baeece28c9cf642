using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// Lobby and in-game scene: runs the intro camera slide, the stage state machine, pause, the
/// ranking button and the promotional banner that awards hearts.
/// </summary>
public class SNSceneLobby : SNSceneBase {

	enum UI_CANVAS {
		CANVAS_LOBBY = 0,
		CANVAS_MAIN,
		UI_PAUSE_OFF,
		UI_PAUSE_ON,
		UI_TEXT_BACKTITLE,
		UI_LEVER_RIGHT,
		UI_LEVER_LEFT,
		UI_BACKTITLEBTN,
		UI_SCORE,
		UI_PLAYERHP,
		CANVAS_UI,
		UI_WAVE,
        UI_PAUSEIMG,
        UI_SCREENFADER,
        UI_SNBANNER,
	};

	enum UI_LIST {
		BTN_START = 0,
		BTN_TROPHY, 
		IMG_BOTTED,
		IMG_BANNER,
		IMG_SNBANNER,
	};
    
    public int m_bannerHeart
    {
        get
        {
            return m_Heart;
        }

        private set
        {
            m_Heart = value;
        }
    }

	enum GAME_STATE {
		GAME_START,
		GAME_PLAY,
		GAME_OVER,
        GAME_CONTINUE,
		GAME_END,
		GAME_NEXT,
	};
    
	public float m_addvalue = 1f;
    public Camera m_camera;
    public Camera m_game_camera;
    public GameObject[] m_UiImg;
	public GameObject[] m_UiCanvas;
	SNEnemyManager m_Emgr;

	SNScoreManager m_Smgr;
	SNPlayerHp m_playerHp;
	private GAME_STATE m_eState;
	public Toggle m_TogglePause;
    private int m_Heart;
    private SNBannerLife m_bannerlife;
    private SNWaveNum m_waveNum;
    private Text m_WaveText;

    // Use this for initialization
	void Start () {
        Screen.SetResolution(800, 480, true);
        GameObject obj = m_camera.gameObject;
        if (obj != null)
        {
            Animator anim = obj.GetComponent<Animator>();
            if (anim != null)
            {
                anim.enabled = false;
            }
        }
		
		m_Emgr = GetComponent<SNEnemyManager> ();		
		m_eState = GAME_STATE.GAME_START;

        // The lobby canvas must carry the SNBannerLife component.
        m_bannerlife = m_UiCanvas[(int)UI_CANVAS.CANVAS_LOBBY].GetComponent<SNBannerLife>();
        m_waveNum = m_UiCanvas[(int)UI_CANVAS.UI_WAVE].GetComponent<SNWaveNum>();
        m_Heart = PlayerPrefs.GetInt("heart", 0);
        m_bannerlife.UpdateNumber();
    }

    private float m_fposx = 1f;

    void Reset() {
	}

	void UpdateScore ()
	{
		if (m_Smgr == null || m_Emgr == null) {
			return;
		}
		
		// StageScore is indexed by stage count minus 1, so m_iStageCount must start at 1 or
		// higher.
		if (m_Smgr.score >= m_Emgr.StageScore[m_Emgr.m_iStageCount-1]) {
			
			m_Emgr.m_iStageCount++;
			// Stages 1-19 move to the next stage; reaching 20 ends the game with the all-clear.
			if(m_Emgr.m_iStageCount < 20)
			{
				m_Emgr.SetbStageNext(true);
				m_Emgr.ResetEnemy();
			}
			else
			{
				m_Emgr.SetbStageEnd(true);
				m_Emgr.ResetEnemy();
			}                   

        }
	}

	// Update is called once per frame
	void Update ()
	{
		// Nothing in play runs until the start button enables the lobby camera animator.
		if (m_camera && m_camera.GetComponent<Animator>().enabled == true) {
			
			MoveImg();
			
			if((m_Emgr != null) && (m_Emgr.enabled == true) && m_UiCanvas[(int)UI_CANVAS.CANVAS_MAIN] != null)
			{
				switch (m_eState) {
				
				case GAME_STATE.GAME_START:
					// The state changes in the same frame the coroutine starts, so it is launched
					// only once per stage.
					StartCoroutine (GameStart1 ());
					m_eState = GAME_STATE.GAME_PLAY;
					break;
					
				case GAME_STATE.GAME_PLAY:
					UpdateScore();
					
					if(m_Emgr.GetbStageEnd())
					{						
						StartCoroutine (GameEnd1 ());
						m_eState = GAME_STATE.GAME_END;
					}
					else
					{
						if(m_Emgr.GetbStageNext())
						{
							StartCoroutine (GameNext1 ());
							m_eState = GAME_STATE.GAME_NEXT;
						}

						// Reaching 0 on the HP slider moves to GAME_CONTINUE; it goes back to
						// GAME_PLAY once a revive refills the slider.
						if(m_playerHp != null && m_playerHp.m_slider.value <= 0)
						{
							m_eState = GAME_STATE.GAME_CONTINUE;
						}
					}

					break;
                case GAME_STATE.GAME_OVER:
				case GAME_STATE.GAME_CONTINUE:
                    if (m_playerHp != null && m_playerHp.m_slider.value > 0)
                    {
                        m_eState = GAME_STATE.GAME_PLAY;
                    }
                    break;
				case GAME_STATE.GAME_NEXT:
					break;
				case GAME_STATE.GAME_END:
					break;
				}
			}        					
		}
	}
    
	/// <summary>
	/// After 1 s the HUD is shown and the HP component is found; GameStart3 starts enemies and the
	/// HP drain 1 s later, 2 s in all.
	/// </summary>
	IEnumerator GameStart1 ()
	{
		yield return new WaitForSeconds (1);

		if (m_UiCanvas [(int)UI_CANVAS.UI_SCORE] != null) {
			m_Smgr = m_UiCanvas [(int)UI_CANVAS.UI_SCORE].GetComponent<SNScoreManager> ();
            m_UiCanvas[(int)UI_CANVAS.UI_PLAYERHP].transform.parent.gameObject.SetActive(true);
            m_playerHp = m_UiCanvas [(int)UI_CANVAS.UI_PLAYERHP].GetComponent<SNPlayerHp> ();
		} else {
			Debug.Log("hud is null");
		}

		if (m_UiCanvas [(int)UI_CANVAS.CANVAS_MAIN] != null) {
			m_playerHp.OnGameStart();
		}

		StartCoroutine (GameStart3 ());
		StopCoroutine (GameStart1 ());
	}

	IEnumerator GameStart3 ()
	{
		yield return new WaitForSeconds (1);

		m_Emgr.OnStart ();
		m_playerHp.SetTimerStart (true);

		StopCoroutine (GameStart3 ());
	}

	/// <summary>
	/// Refills HP and stops the drain during the transition, then returns to GAME_START so the next
	/// stage's intro runs again.
	/// </summary>
	IEnumerator GameNext1 ()
	{
		yield return null;

		m_Emgr.SetbStageNext (false);
		StopCoroutine (GameNext1 ());

		m_playerHp.RecoverHp ();
		m_playerHp.SetTimerStart (false);

        m_eState = GAME_STATE.GAME_START;
	}

	IEnumerator GameEnd1 ()
	{
		yield return new WaitForSeconds (1);

		m_playerHp.OnGameAllClear ();
		StopCoroutine (GameEnd1 ());
	}

	public void OnClickChangeScene() {
		Application.LoadLevel ("SOA_Title");
	}

    public void OnClickStart()
    {
		GameObject obj = m_camera.gameObject;
		Animator anim = obj.GetComponent<Animator>();
		
		anim.enabled = true;		
    }

	/// <summary>
	/// Slides four lobby images out each frame with the step growing by m_addvalue; m_fposx is
	/// never reset, so the speed keeps rising.
	/// </summary>
	void MoveImg()
	{
		GameObject UIImg1 = m_UiImg[(int)UI_LIST.BTN_START];
		GameObject UIImg2 = m_UiImg[(int)UI_LIST.BTN_TROPHY];
		GameObject UIImg3 = m_UiImg[(int)UI_LIST.IMG_BOTTED];
		GameObject UIImg4 = m_UiImg[(int)UI_LIST.IMG_BANNER];
		
		RectTransform rTrans1 = UIImg1.GetComponent<RectTransform>();
		Transform trans1 = UIImg1.transform;
		UIImg1.transform.localPosition = new Vector3(trans1.localPosition.x + m_fposx, trans1.localPosition.y, trans1.localPosition.z);
		UIImg2.transform.localPosition = new Vector3(UIImg2.transform.localPosition.x + m_fposx, UIImg2.transform.localPosition.y, UIImg2.transform.localPosition.z);
		UIImg3.transform.localPosition = new Vector3(UIImg3.transform.localPosition.x - m_fposx, UIImg3.transform.localPosition.y, UIImg3.transform.localPosition.z);
		UIImg4.transform.localPosition = new Vector3(UIImg4.transform.localPosition.x, UIImg4.transform.localPosition.y - m_fposx, UIImg4.transform.localPosition.z);
		
		m_fposx += m_addvalue;
		
		// Switches to the game camera and main canvas only after the first image passes twice its
		// width and the lobby camera reaches x -0.3.
		if(trans1.localPosition.x > (rTrans1.rect.width*2)) {
			Reset();
			// 메인 카메라 애니메이션이 끝났으면
			if(m_camera.gameObject.transform.localPosition.x <= -0.3) {
				m_camera.gameObject.SetActive(false);	//카메라 오프
				m_game_camera.gameObject.SetActive(true);	//게임 카메라 온
				
				m_UiCanvas [(int)UI_CANVAS.CANVAS_LOBBY].SetActive (false);  
				m_UiCanvas [(int)UI_CANVAS.CANVAS_MAIN].SetActive (true);  
			}
		}
	}

	/// <summary>
	/// Toggle on means playing and off means paused; ignored outside GAME_PLAY so a pause cannot
	/// hold the continue or stage-change states.
	/// </summary>
	public void OnTogglePause()
	{
		if (m_TogglePause == null)
			return;
		
		if (m_eState != GAME_STATE.GAME_PLAY)
			return;
		
		if(m_TogglePause.isOn)
		{
			Time.timeScale = 1;
			m_UiCanvas [(int)UI_CANVAS.UI_PAUSE_OFF].SetActive (true);  			
			m_UiCanvas [(int)UI_CANVAS.UI_PAUSE_ON].SetActive (false);  			
			m_UiCanvas [(int)UI_CANVAS.UI_PAUSEIMG].SetActive (false);            			
			m_UiCanvas [(int)UI_CANVAS.UI_SCREENFADER].SetActive (false);  
            
        }
		else
		{
			Time.timeScale = 0;
			m_UiCanvas [(int)UI_CANVAS.UI_PAUSE_OFF].SetActive (false);  			
			m_UiCanvas [(int)UI_CANVAS.UI_PAUSE_ON].SetActive (true);  	
			m_UiCanvas [(int)UI_CANVAS.UI_PAUSEIMG].SetActive (true);       			
			m_UiCanvas [(int)UI_CANVAS.UI_SCREENFADER].SetActive (true);            

        }	
	}
	
	public void OnClickBackToTitle() {
		Time.timeScale = 1;
		m_UiCanvas [(int)UI_CANVAS.UI_PAUSE_OFF].SetActive (true);  			
		m_UiCanvas [(int)UI_CANVAS.UI_PAUSE_ON].SetActive (false);  	
		m_TogglePause.isOn = true;
		
		Application.LoadLevel ("SOA_Title");
	}

	public void OnBtnRanking() {
		SNLog.Log("Ranking...");
		Singleton<SNGp>.GetInstance.OnHighScores ();
	}

    /// <summary>
    /// Roughly one tap in three (values 1-99 divisible by 3) shows the house banner; the rest offer
    /// a rewarded video if one is ready.
    /// </summary>
    public void OnBtnClickBanner()
    {
        int iRanBanner = Random.RandomRange(1, 100);
        
        if (iRanBanner%3 == 0)
        {           
            // While the lobby camera is active the banner lives in the lobby image list, otherwise
            // on the in-game canvas.
            if(m_camera.isActiveAndEnabled != true)
            {
                if (m_UiCanvas[(int)UI_CANVAS.UI_SNBANNER] != null)
                {
                    m_UiCanvas[(int)UI_CANVAS.UI_SNBANNER].SetActive(true);
                }                
            }
            else if(m_UiImg [(int)UI_LIST.IMG_SNBANNER] != null)
            {
                m_UiImg [(int)UI_LIST.IMG_SNBANNER].SetActive (true); 
            }          
        }
        else
        {
            if (Advertisement.IsReady())
            {
                var options = new ShowOptions { resultCallback = AdCallbackhandler };
                Advertisement.Show("rewardedVideo", options);
            }
        }       
    }

    /// <summary>
    /// Finished and Skipped both give one heart, capped at 2, and save it.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    // reward
                    m_Heart += 1;
                    if (m_Heart > 2)
                    {
                        m_Heart = 2;
                    }

                    PlayerPrefs.SetInt("heart", m_Heart);
                    PlayerPrefs.Save();
                    m_bannerlife.UpdateNumber();
                    break;
                }
            case ShowResult.Skipped:
                {
                    m_Heart += 1;
                    if (m_Heart > 2)
                    {
                        m_Heart = 2;
                    }

                    PlayerPrefs.SetInt("heart", m_Heart);
                    PlayerPrefs.Save();
                    m_bannerlife.UpdateNumber();
                    break;
                }
            case ShowResult.Failed:
                {
                    Debug.Log("I swear this has never happened to me before");
                    break;
                }
        }
    }

    /// <summary>
    /// Unlike OnTogglePause, this sets the toggle itself and leaves the pause image and screen
    /// fader unchanged.
    /// </summary>
    public void OnESCPause()
    {
        if (m_TogglePause == null)
            return;

        if (m_eState != GAME_STATE.GAME_PLAY)
            return;

        if (!m_TogglePause.isOn)
        {
            Time.timeScale = 1;
            m_UiCanvas[(int)UI_CANVAS.UI_PAUSE_OFF].SetActive(true);
            m_UiCanvas[(int)UI_CANVAS.UI_PAUSE_ON].SetActive(false);
            m_TogglePause.isOn = true;
        }
        else
        {
            Time.timeScale = 0;
            m_UiCanvas[(int)UI_CANVAS.UI_PAUSE_OFF].SetActive(false);
            m_UiCanvas[(int)UI_CANVAS.UI_PAUSE_ON].SetActive(true);
            m_TogglePause.isOn = false;
        }
    }

    /// <summary>
    /// Each banner click gives a heart, capped at 2, whether or not the store page opens.
    /// </summary>
    public void OnSNbannerClick()
    {      
        string uri = "https://play.google.com/store/apps/details?id=com.example.app";
        Application.OpenURL(uri);

        m_Heart += 1;
        if (m_Heart > 2)
        {
            m_Heart = 2;
        }

        PlayerPrefs.SetInt("heart", m_Heart);
        PlayerPrefs.Save();
        m_bannerlife.UpdateNumber();
    }

    public void OnSNbannerClose()
    {
        if (m_camera.isActiveAndEnabled != true)
        {
            if (m_UiCanvas[(int)UI_CANVAS.UI_SNBANNER] != null)
            {
                m_UiCanvas[(int)UI_CANVAS.UI_SNBANNER].SetActive(false);
            }
        }
        else if (m_UiImg[(int)UI_LIST.IMG_SNBANNER] != null)
        {
            m_UiImg[(int)UI_LIST.IMG_SNBANNER].SetActive(false);
        }
    }

    public void UpdateBannerLife()
    {
        m_Heart = PlayerPrefs.GetInt("heart", 0);
    }
}
