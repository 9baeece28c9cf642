/*
 * Handles an enemy projectile's impact. On any trigger contact it checks the Floor layer around
 * itself, then either damages the player object named SOA or shows a ground effect when a falling
 * bullet reaches the floor. SetDirection must be called with the firing monster before a floor
 * hit, because the effect takes its rotation from that object. A bullet that no hit removes
 * destroys itself after 7.5 seconds.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class SNMonBullet : MonoBehaviour
{
    LayerMask bulletMask;
    public float speed = 5f;

    private Rigidbody rbody;


    public int m_bulletHP; //current hp
    /// <summary>
    /// Index into the floor's SNGroundEff arrays that picks the effect and clip to play.
    /// </summary>
    public int m_EffectNo;

    //soa Hit Sound
    public AudioClip TargetSfx;
    AudioSource bulletAudio;

    //the monster that fired it
    private GameObject m_shooter;
    bool m_playsound;


    // Use this for initialization
    void Start()
    {
        bulletMask = LayerMask.GetMask("Floor");

        rbody = GetComponent<Rigidbody>();

        //destroy after 7.5 sec
        Object.Destroy(gameObject, 7.5f);

        //init
        bulletAudio = GetComponent<AudioSource>();
        m_playsound = false;
    }

    //set the monster that fired it
    public void SetDirection(GameObject obj)
    {
        m_shooter = obj;
    }



    void Update()
    {
        // A floor hit only raises this flag, and the clip is then played from a coroutine in the
        // next Update.
        if (m_playsound)
        {
            StartCoroutine(Soundfx1(TargetSfx));
            m_playsound = false;
        }
    }

    IEnumerator Soundfx1(AudioClip _clip)
    {
        bulletAudio.PlayOneShot(_clip, 0.9f);
        StopCoroutine(Soundfx1(_clip));
        yield return null;
    }

    IEnumerator Soundfx(AudioClip _clip)
    {
        bulletAudio.PlayOneShot(_clip, 0.9f);
        yield return null;
        StopCoroutine(Soundfx(_clip));
    }

    void OnTriggerEnter(Collider other)
    {
        // The search ignores which collider was touched and instead looks for Floor-layer
        // colliders within a radius of 1 around the bullet.
        Collider[] cols = Physics.OverlapSphere(transform.position, 1f, bulletMask);
        for (int i = 0; i < cols.Length; i++)
        {
            Rigidbody targetRigidbody = cols[i].GetComponent<Rigidbody>();
            MeshCollider floorCollider = cols[i].GetComponent<MeshCollider>();

            if (targetRigidbody)
            {
                if (string.Equals(targetRigidbody.name, "SOA"))
                {
                    SNPlayer entityDie = targetRigidbody.GetComponent<SNPlayer>();
                    // Index 11 reaches the last branch of SNPlayer.TakeDemage, so the skill effect
                    // waits 0.01 s and the hit reaction starts after one frame instead of a longer
                    // delay.
                    entityDie.TakeDemage(m_bulletHP, gameObject.transform.position, 11);

                    if (TargetSfx != null)
                    {
                        targetRigidbody.GetComponent<AudioSource>().PlayOneShot(TargetSfx, 0.9f);
                        SNLog.Log("Hit sound Soa!!!");
                    }
                }

                // Any rigidbody found ends the check and removes the bullet, whether or not it is
                // the player.
                Object.Destroy(gameObject);
                return;
            }
            //Effect ->groundEffect 
            else if (floorCollider)
            {
                if (rbody.useGravity)
                {
                    // Only bullets under gravity that have dropped to a local height of 0.4 or
                    // lower count as landing. Others pass over the floor.
                    if (gameObject.transform.localPosition.y <= 0.4f)
                    {
                        if (string.Equals(floorCollider.name, "floor"))
                        {
                            if (TargetSfx != null) m_playsound = true;
                            // The floor object must carry an SNGroundEff component.
                            SNGroundEff groundEffect = floorCollider.GetComponent<SNGroundEff>();
                            //set effect
                            Quaternion targetRotation = m_shooter.transform.rotation;
                            groundEffect.CreateEffect(gameObject.transform.position, m_shooter.transform.position, targetRotation, m_EffectNo);
                            Object.Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }
}
