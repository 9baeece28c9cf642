/*
 * Forwards the game start, wave end and game over events to the assigned SNPlayerHp; game over
 * goes to its OnClickCancel.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    /// <summary>
    /// If this is left unset, every event handler here does nothing.
    /// </summary>
    public SNPlayerHp m_play;
	// Use this for initialization
	void Start () {
	
	}
    public void OnEvent_GameOver()
    {
        if (m_play != null)
        {
            m_play.OnClickCancel();
        }
        
    }
    public void OnEvent_GameStart()
    {
        if (m_play != null)
        {
            m_play.OnGameStart();
        }
    }
    public void OnEvent_WaveEnd()
    {
        if (m_play != null)
        {
            m_play.OnGameWaveEnd();
        }
    }
	
}
