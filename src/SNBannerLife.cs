/*
 * Hides every image in m_imgLife, then shows the one indexed by the lobby's m_bannerHeart, plus
 * entry 10 when m_bFirst is false. Start draws this once; SetMyheart first refreshes the lobby
 * value through UpdateBannerLife, then redraws with UpdateNumber.
 */
using UnityEngine;

public class SNBannerLife : MonoBehaviour {

    public GameObject[] m_imgLife;
    public SNSceneLobby m_mylobby;
    public bool m_bFirst;

    // Use this for initialization
    void Start () {
        foreach(var banner in m_imgLife)
        {
            banner.SetActive(false);
        }

        // m_bannerHeart must be below the array length, and entry 10 requires at least 11 images.
        if (m_mylobby.m_bannerHeart > 0)
        {
            m_imgLife[m_mylobby.m_bannerHeart].SetActive(true);

            if (!m_bFirst)
            {
                m_imgLife[10].SetActive(true);
            }
        }
    }

    public void SetMyheart()
    {
        m_mylobby.UpdateBannerLife();
        SNLog.Log(m_mylobby.m_bannerHeart.ToString());

        UpdateNumber();
    }

    public void UpdateNumber()
    {
        foreach (var banner in m_imgLife)
        {
            banner.SetActive(false);
        }

        if (!m_bFirst)
        {
            if (m_mylobby.m_bannerHeart > 0)
            {
                m_imgLife[m_mylobby.m_bannerHeart].SetActive(true);
                m_imgLife[10].SetActive(true);
            }
        }
        else
        {
            // With m_bFirst set, the image is shown even for a count of 0, unlike the other branch
            // and Start.
            m_imgLife[m_mylobby.m_bannerHeart].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
