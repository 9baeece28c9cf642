/*
 * Plays a reusable ground impact by moving a preplaced particle system, chosen by number, to the
 * impact point, turning it to the given rotation and playing it. The clip at the same index then
 * plays on this object's AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SNGroundEff : MonoBehaviour
{
    //ground effect list
    public ParticleSystem[] m_GroundEffect;
    public AudioClip[] m_gEffSfx;
    public ParticleSystem[] m_GroundPos;

    AudioSource gunAudio;

    void Start()
    {
        gunAudio = GetComponent<AudioSource>();
    }

    void Update()
    {
    }

    //show ground effect at position
    public void CreateEffect(Vector3 pos, Vector3 forward, Quaternion rotation, int ieffNo)
    {
        // ieffNo must be a valid index into m_GroundEffect, and also into m_gEffSfx whenever any
        // clips are set.
        if (m_GroundEffect[ieffNo] != null)
        {
            m_GroundEffect[ieffNo].transform.gameObject.SetActive(true);
            m_GroundEffect[ieffNo].transform.position = pos;
            m_GroundEffect[ieffNo].transform.rotation = rotation;

            if (ieffNo == 1)
            {
                m_GroundPos[0].transform.TransformPoint(pos * 5f);
            }

            m_GroundEffect[ieffNo].Play();

            if (m_gEffSfx.Length != 0 && m_gEffSfx[ieffNo] != null)
            {
                gunAudio.PlayOneShot(m_gEffSfx[ieffNo], 0.9f);
            }
        }
    }
}
