/*
 * Carries out the attacks an SNEnemy requests: OnAttack plays a sound and damages the player body
 * it finds in a sphere around the monster, and OnSkill spawns and launches a projectile from
 * m_SkillPos and hands it the damage. Sounds play through the required AudioSource, either at once
 * or after a set delay.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class SNEnemyAttack : MonoBehaviour
{
    LayerMask PlayerMask;

    public AudioClip attSfx;
    public bool bAttack = false;
    public float m_delayAtt;
    public AudioClip fireSfx;
    public bool bSkill = false;
    public float m_delaySkill;
    public float m_SkillSpeed = 1.0f;
    private AudioSource gunAudio;

    public Rigidbody m_SkillBullet;
    public GameObject m_SkillPos;

    private SNEnemy m_EnemyInfo;

    void Start()
    {
        // OnAttack's OverlapSphere only considers colliders on this layer.
        PlayerMask = LayerMask.GetMask("Floor");
        gunAudio = GetComponent<AudioSource>();
        m_EnemyInfo = GetComponent<SNEnemy>();
    }

    void Update()
    {
    }

    public void OnAttack(int iAttackDamage, float radius)
    {
        if (attSfx != null)
        {
            // bAttack chooses between playing the sound at once and playing it after m_delayAtt
            // seconds.
            if (bAttack == false)
            {
                StartCoroutine(Soundfx(attSfx));
            }
            else
            {
                StartCoroutine(SoundfxDelay(attSfx, m_delayAtt));
            }
        }

        Collider[] cols = Physics.OverlapSphere(transform.position, radius, PlayerMask);
        for (int i = 0; i < cols.Length; i++)
        {
            Rigidbody Body = cols[i].GetComponent<Rigidbody>();
            // The loop ends at the first collider that has a Rigidbody, and damage is dealt only
            // if that body is named SOA.
            if (Body)
            {
                if (string.Equals(Body.name, "SOA"))
                {
                    SNLog.Log(m_EnemyInfo.MonsterIndex.ToString());
                    SNPlayer CInfo = Body.GetComponent<SNPlayer>();
                    CInfo.TakeDemage(iAttackDamage, transform.position, m_EnemyInfo.MonsterIndex);
                }
                 return;
            }
        }
    }

    public void OnSkill(int iAttackDamage)
    {
        if (m_SkillBullet == null)
        {

            Debug.Log("몬스터 발사체가 없습니다....");
            return;
        }

        if (fireSfx != null)
        {
            if (bSkill == false)
            {
                StartCoroutine(Soundfx(fireSfx));
            }
            else
            {
                StartCoroutine(SoundfxDelay(fireSfx, m_delaySkill));
            }
        }


        // These extra 90-degree turns are applied on top of the monster's own rotation to orient
        // the spawned projectile.
        Quaternion Rotation = Quaternion.Euler(90f, 90f, 0f);

        Rigidbody rigidBullet = Instantiate(m_SkillBullet, m_SkillPos.transform.position, transform.rotation * Rotation) as Rigidbody;

        // The velocity follows the spawn point's forward axis, not the spawned rotation, at
        // m_SkillSpeed units per second.
        rigidBullet.velocity = m_SkillSpeed * m_SkillPos.transform.forward;

        SNMonBullet CInfo = rigidBullet.transform.GetComponent<SNMonBullet>();
        if(CInfo)
        {
            // The damage is stored in the bullet's m_bulletHP field, and the monster object is
            // passed to SetDirection.
            CInfo.m_bulletHP = iAttackDamage;
            CInfo.SetDirection(transform.gameObject);
        }
    }

    IEnumerator Soundfx(AudioClip _clip)
    {
        gunAudio.PlayOneShot(_clip, 0.9f);
        yield return null;
    }
    IEnumerator SoundfxDelay(AudioClip _clip,float delay)
    {
        yield return new WaitForSeconds(delay);
        gunAudio.PlayOneShot(_clip, 0.9f);
        yield return null;
    }

}
