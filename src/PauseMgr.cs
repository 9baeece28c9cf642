/*
 * Handles the Escape key for each scene, choosing the behaviour by which canvas field is assigned,
 * and shows or hides the wave number display. If the title canvas is set, Escape quits. Otherwise,
 * if the first canvas is set, Escape loads the "SOA_Title" scene. Otherwise, if the second canvas
 * is set, Escape asks the SNSceneLobby on the object tagged "GameMgr" to pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMgr : MonoBehaviour {
    public GameObject m_TitleCanvas;
    public GameObject m_FirstCanvas;
    public GameObject m_SecondCanvas;
    Animator MainAni = null;
    GameObject m_Wave;
	// Use this for initialization
	void Start () {
		if(m_SecondCanvas != null)
        {
            MainAni = m_SecondCanvas.GetComponent<Animator>();
            // The wave display is looked up only when m_SecondCanvas is set, and it must sit at
            // CanvasUI/Wave under this object. Without it, both wave handlers do nothing.
            m_Wave = transform.Find("CanvasUI").Find("Wave").gameObject;
        }

	}
	
	// Update is called once per frame
	void Update () {
        if(m_TitleCanvas != null)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
        else if(m_FirstCanvas != null)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("SOA_Title");
            }
        }
        else if(m_SecondCanvas != null)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                // The manager object is found again on every Escape press rather than cached.
                GameObject findMgr = GameObject.FindGameObjectWithTag("GameMgr");
                SNSceneLobby mgr = findMgr.GetComponent<SNSceneLobby>();
                mgr.OnESCPause();
            }
            
        }
	
	}

    public void On_hideWave()
    {
        if(m_Wave != null)
        { 
            SNWaveNum num = m_Wave.GetComponent<SNWaveNum>();
            if(num == null)
            {
                SNLog.Log("SNWaveNum find null~~~");
            }
            else
            num.hideNumber();
        }
    }
    public void On_ViewWave()
    {
        if (m_Wave != null)
        {
            SNWaveNum num = m_Wave.GetComponent<SNWaveNum>();
            if (num == null)
            {
                SNLog.Log("SNWaveNum find null~~~");
            }
            else
                num.UpdateNumber();
        }
    }
}
