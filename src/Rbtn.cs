using UnityEngine;

/// <summary>
/// Fire button. Pressing it starts shooting, and letting it go clears the shoot flag.
/// </summary>
public class Rbtn : MonoBehaviour {
    public GameObject m_Player;
    SNPlayer m_my;

	// Use this for initialization
	void Start () {
        if(m_Player)
        m_my = m_Player.GetComponent<SNPlayer>();
	
	}
	
	// Update is called once per frame
	void Update () {




	}
    public void OnMouseDown()
    {
        if (m_my)
        {
            m_my.m_bShoot = true;
            m_my.OnShootAniChange();
        }
    }
    public void OnMouseUp()
    {
        if (m_my)
        {
            m_my.m_bShoot = false;
        }
       
    }
}
