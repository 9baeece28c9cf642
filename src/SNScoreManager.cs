using UnityEngine;
using UnityEngine.UI;


public class SNScoreManager : MonoBehaviour {

	public int score;
	private Text text;
	public GameObject[] m_imgScore;

	void Awake ()
	{
		text = GetComponent<Text> ();
		score = 0;
		UpdateScore ();
	}

	/// <summary>
	/// Shows one image per digit: slots 0-9 ones, 10-19 tens, 20-29 hundreds, 30-39 thousands.
	/// Score 1234 lights 31, 22, 13 and 4; the array needs at least 40 entries and digits above
	/// 9999 are dropped.
	/// </summary>
	public void UpdateScore () {
		for(int i =0; i < m_imgScore.Length; i++)
		{
			m_imgScore[i].SetActive(false);
		}

        m_imgScore[(score / 1000) % 10 + 30].SetActive(true);
        m_imgScore[(score / 100) % 10 + 20].SetActive(true);
		m_imgScore[(score / 10) % 10 + 10].SetActive(true);
		m_imgScore[score % 10].SetActive(true);
	}
}
