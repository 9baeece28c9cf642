using UnityEngine;
using UnityEngine.UI;


public class SNWaveNum : MonoBehaviour {
	public GameObject[] m_imgNum;
	public SNEnemyManager m_emgr;

    void Start()
    {
		UpdateNumber();
	}

	/// <summary>
	/// Slot 10 + tens digit and slot 0 + ones digit; stage 15 lights slots 11 and 5. Needs at least
	/// 20 entries and a stage count under 100.
	/// </summary>
	public void UpdateNumber() {
		for(int i =0; i < m_imgNum.Length; i++)
		{
			m_imgNum[i].SetActive(false);
		}

		m_imgNum[m_emgr.m_iStageCount/10+10].SetActive(true);
		m_imgNum[m_emgr.m_iStageCount%10].SetActive(true);
	}

	void Update() {

	}

	public void hideNumber() {
		for(int i =0; i < m_imgNum.Length; i++)
		{
			m_imgNum[i].SetActive(false);
		}
	}
}
