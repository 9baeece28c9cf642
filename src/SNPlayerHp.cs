using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.Events;
using UnityEngine.Advertisements;

/// <summary>
/// Drives the HP slider and text from the player's HP, drains 1 HP per second while the timer runs,
/// and chooses between the continue prompt and game over when HP reaches 0.
/// </summary>
public class SNPlayerHp : MonoBehaviour {
	public Slider m_slider;
    public Animator m_GameOver;
	public Text m_hpText;
    public GameObject m_Continuekye;
    public GameObject m_Score;
    public ParticleSystem m_ReplayEff;

    /// <summary>
    /// Continues left in this run; each continue attempt (heart or ad) spends one, so at most two
    /// revives before game over is forced.
    /// </summary>
    private int m_OnePlay = 2;
	private float hpTimer;
    private bool TimerStart;
    private SNBannerLife m_heartUI;

    public void SetTimerStart(bool bTrue) { TimerStart = bTrue; }
    public bool GetTimerStart() { return TimerStart; }

	void Start ()
	{
		m_slider.onValueChanged.AddListener (delegate {
            ValueChangeCheck();
		});
		
		GameObject go = GameObject.FindGameObjectWithTag ("Player");
		playerinfo = go.GetComponent<SNPlayer> ();
		m_slider.value = playerinfo.PlayerValue.m_HP;

        if (m_hpText) {
            m_hpText.text = playerinfo.PlayerValue.m_HP.ToString ();
		}

		hpTimer = 0;
        m_Continuekye.SetActive(true);
        // Saved hearts are read once here; later spends write back to the "heart" key, but changes
        // made elsewhere after Start are not picked up.
        m_ContinueHeart = PlayerPrefs.GetInt("heart", 0);

        if (m_Score) {
            m_Scoremgr = m_Score.GetComponent<SNScoreManager>();
        }

        m_OnePlay = 2;
        m_ValuePast = 0;
        m_ContinueFlag = false;
        m_hiscoreflag = false;
        m_heartUI = this.gameObject.GetComponentInParent<SNBannerLife>();
	}

    private int m_ValuePast;

    IEnumerator PlayEffDmg()
    {
        yield return null;

        // Damage flash is suppressed while the continue prompt is up or the wave intro animation
        // is playing, so it cannot override those states.
        if (!m_ContinueFlag && !m_WaveAniStart)
        {
            m_GameOver.Play ("Damage_Image");
        }

        StopCoroutine (PlayEffDmg ());
    }

    private SNPlayer playerinfo;
    private int m_ContinueHeart;
    private bool m_ContinueFlag;
    private bool m_WaveAniStart;
    private SNScoreManager m_Scoremgr;
    private bool m_hiscoreflag;

    private bool m_bEnd;
	void Update() {

        if (playerinfo == null)
        {
            return;
        }

        // While the continue prompt is showing, HP display, game-over checks and the drain timer
        // are all frozen until a revive clears the flag.
        if (m_ContinueFlag)
        {
            return;
        }

		m_slider.value = playerinfo.PlayerValue.m_HP;
		if (m_hpText) {
			m_hpText.text = playerinfo.PlayerValue.m_HP.ToString ();
		}

        if (m_GameOver != null)
        {
            if (playerinfo.PlayerValue.m_HP <= 0)
            {
                // m_bEnd marks that the first zero-HP decision was made; only a revive resets it,
                // and later frames fall to the else branch.
                if (!m_bEnd)
                {
                    if (m_OnePlay <= 0)
                    {
                        m_GameOver.Play("GameOver");
                        m_ReplayEff.gameObject.SetActive(false);
                        // The high score is submitted only once per run, however many game-over
                        // paths are reached.
                        if (!m_hiscoreflag) 
					{
						m_hiscoreflag = true;
						Singleton<SNGp>.GetInstance.SetHighScore(m_Scoremgr.score, "YOUR_LEADERBOARD_ID");
					}
                    }
                    else
                    {
                        m_GameOver.Play("Continue", 0);
                        m_ContinueFlag = true;
                    }
                    m_bEnd = true;
                }
                else
                {
                    // If the continue key object has been hidden, game over is forced even when
                    // continues remain.
                    if (!m_Continuekye.activeInHierarchy)
                    {
                        m_GameOver.Play("GameOver");
                        m_ReplayEff.gameObject.SetActive(false);
                        if (!m_hiscoreflag) 
					{
						m_hiscoreflag = true;
						Singleton<SNGp>.GetInstance.SetHighScore(m_Scoremgr.score, "YOUR_LEADERBOARD_ID");
					}
                    }
                    else if (m_ContinueFlag)
                    {
                        m_GameOver.Play("GameOver");
                        m_ReplayEff.gameObject.SetActive(false);
                        if (!m_hiscoreflag) 
					{
						m_hiscoreflag = true;
						Singleton<SNGp>.GetInstance.SetHighScore(m_Scoremgr.score, "YOUR_LEADERBOARD_ID");
					}
                    }
                    else
                    {
                        if (m_OnePlay <= 0)
                        {
                            m_GameOver.Play("GameOver");
                            m_ReplayEff.gameObject.SetActive(false);
                            if (!m_hiscoreflag) 
						{
							m_hiscoreflag = true;
							Singleton<SNGp>.GetInstance.SetHighScore(m_Scoremgr.score, "YOUR_LEADERBOARD_ID");
						}
                        }
                        else
                        {
                            m_GameOver.Play("Continue", 0);
                            m_ContinueFlag = true;
                        }
                    }
                }
            }
            else
            {
                if (m_ValuePast != playerinfo.PlayerValue.m_HP)
                {
                    // Only a drop of 10 or more HP in one frame counts as damage; the 1 HP per
                    // second drain never triggers the flash.
                    if (m_ValuePast - playerinfo.PlayerValue.m_HP >= 10)
                    {
                        if (playerinfo.PlayerValue.m_HP > 0)
                        {
                            StartCoroutine(PlayEffDmg());
                        }
                    }
                }

                // Recorded only while HP is above 0, so after a revive the jump back to 100 is not
                // seen as damage.
                m_ValuePast = playerinfo.PlayerValue.m_HP;
            }
        }

		if (playerinfo.PlayerValue.m_HP > 0 && TimerStart ) {
			hpTimer+= Time.deltaTime;
			// hpTimer resets to 0 rather than subtracting 1, so leftover time past the second is
			// dropped each tick.
			if(hpTimer>1)
            {
				hpTimer = 0;
				playerinfo.PlayerValue.m_HP--;
			}
		}
	}
	
	public void RecoverHp() {
		playerinfo.PlayerValue.m_HP = 100;
	}

	public void ValueChangeCheck() {
		m_slider.value = playerinfo.PlayerValue.m_HP;
		m_slider.GraphicUpdateComplete ();
	}

	/// <summary>
	/// Spends one continue first, then a saved heart if there is one; only with no hearts does it
	/// fall back to a rewarded video, and if no ad is ready the continue is still spent.
	/// </summary>
	public void OnClickViewAd() {
        if (m_OnePlay > 0)
        {
            --m_OnePlay;

            if (m_ContinueHeart > 0)
            {
                --m_ContinueHeart;
                PlayerPrefs.SetInt("heart", m_ContinueHeart);
                PlayerPrefs.Save();

                playerinfo.PlayerValue.m_HP = 100;
                m_GameOver.Play("Replay");
                m_bEnd = false;
                playerinfo.OnClickViewAd();
                playerinfo.AliveAttack(4f);
                m_ReplayEff.gameObject.SetActive(true);
                m_ReplayEff.Play();
                m_ContinueFlag = false;
                m_heartUI.SetMyheart();
                return;
            }

            if (Advertisement.IsReady())
            {
                var options = new ShowOptions { resultCallback = AdCallbackGame };
                Advertisement.Show("rewardedVideo", options);
            }
        }
	}


    /// <summary>
    /// Finished and Skipped both revive the player with full HP; Failed leaves the continue prompt
    /// up.
    /// </summary>
    void AdCallbackGame (ShowResult result) {
	  switch (result)
	  {
	    case ShowResult.Finished:
	      {
	        	// reward
	        	playerinfo.PlayerValue.m_HP = 100;
				m_GameOver.Play("Replay");
                m_bEnd = false;
				playerinfo.OnClickViewAd ();
				playerinfo.AliveAttack (4f);
				m_ReplayEff.gameObject.SetActive(true);
				m_ReplayEff.Play ();
                m_ContinueFlag = false;
                m_heartUI.SetMyheart();
                break;
	      }
	    case ShowResult.Skipped:
	      {
	        	playerinfo.PlayerValue.m_HP = 100;
				m_GameOver.Play("Replay");
                m_bEnd = false;
				playerinfo.OnClickViewAd ();
				playerinfo.AliveAttack (4f);
				m_ReplayEff.gameObject.SetActive(true);
				m_ReplayEff.Play ();
                m_ContinueFlag = false;
                m_heartUI.SetMyheart();
                break;
	      }
	    case ShowResult.Failed:
	      {
	        	Debug.Log("I swear this has never happened to me before");
                break;
	      }
	  }
	}

	public void OnClickCancel() {
		m_GameOver.Play ("GameOver");
		m_ReplayEff.gameObject.SetActive(false);
		if (!m_hiscoreflag) 
		{
			m_hiscoreflag = true;
			Singleton<SNGp>.GetInstance.SetHighScore(m_Scoremgr.score, "YOUR_LEADERBOARD_ID");
		}
	}

    public void OnGameStart()
    {
        m_GameOver.Play("Canvas_UI_anim");
        m_WaveAniStart = true;
    }

    public void OnGameAllClear()
    {
        m_GameOver.Play("Finish_anim");
        Singleton<SNGp>.GetInstance.SetHighScore(m_Scoremgr.score, "YOUR_LEADERBOARD_ID");
    }

    public void OnGameWaveEnd()
    {
        m_WaveAniStart = false;
    }
}
