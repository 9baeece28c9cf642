/*
 * Drives the player character: loads base stats from the character table, moves the body from a
 * touch pad on the left of the screen, turns toward nearby enemies while shooting, and handles
 * damage, death and revival. FixedUpdate handles input and targeting. TakeDemage, called by
 * SNMonBullet, lowers HP and starts timed coroutines that show skill effects and a short hit
 * reaction. While Damage_flag is set, touch handling leaves the body animation alone so the
 * reaction can finish. m_bShoot is set from outside and cleared whenever a touch ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class SNPlayer : MonoBehaviour
{
    //Soa Table
    TemplateCharacterTable m_player;
    TemplateCharacterTableRecord m_playerInfo;

    /// <summary>
    /// Runtime copy of one character record. m_HP is lowered on damage and read by the death,
    /// revival and animation checks.
    /// </summary>
    [System.Serializable]
    public class CPlayerInfo
    {
        public int    m_index;
        public string m_obj_name;
        public int    m_score;
        public int    m_HP;
        public int    m_att;
        public int    m_speed;
        public bool   m_skill;
        public int    m_demage;
    }
    /// <summary>
    /// Must exist before Start, which copies record 0 into it field by field.
    /// </summary>
    public CPlayerInfo PlayerValue;


    Rigidbody playerRigidbody;
    int floorMask;
    int UiMask;
    int EnemyMask;      // target
    /// <summary>
    /// Distance, as measured by Vector3.Distance, within which a shooting player turns to face an
    /// enemy.
    /// </summary>
    public int EnemyDistance = 10;
    float camRayLength = 100f;
    Animator m_player_state;

    //touch_pad
    bool m_bMouse;
    /// <summary>
    /// Screen position where the pad touch began. The movement direction is measured from this
    /// point.
    /// </summary>
    Vector3 playerPos;
    Vector3 playerToMouse;

    //dead flag
    bool m_bDead;
    /// <summary>
    /// Helper transform placed one step ahead of the player so that LookAt faces the movement
    /// direction.
    /// </summary>
    Transform m_Tm;

    //source file for shooting
    public bool m_bShoot;

    //capture the main camera
    public Camera m_MainCamera;

    //special skill effect list
    [System.Serializable]
    public class CPlayerEff
    {
        /// <summary>
        /// HitEffect_Soa plays each entry either at the player (myPosition) or at the hit point.
        /// When moveY is set, the height is replaced by distanceY.
        /// </summary>
        public ParticleSystem mDemagePaticle;
        public bool myPosition;
        public bool moveY;
        public float distanceY;
        public AudioClip Sfx;
    }
    public CPlayerEff[] m_Eff;

    //Target gauge
    public Animator m_ring;
    public Animator m_ring_inner;
    /// <summary>
    /// Used without null checks in the death, damage and touch code, so it must be assigned.
    /// </summary>
    public Animator m_soa_ring;
    /// <summary>
    /// Stops the out-of-range ring animation from restarting until CountRing clears it three
    /// seconds later.
    /// </summary>
    bool ring_change;

    //Demega flag
    bool Damage_flag;

    //for clear miss sound
    AudioSource gunAudio;

    // Use this for initialization
    void Start()
    {
        //capture the Audio 
        gunAudio = GetComponent<AudioSource>();

        ring_change = false;

        //input setting
        playerRigidbody = GetComponent<Rigidbody>();
        floorMask = LayerMask.GetMask("Floor");
        UiMask = LayerMask.GetMask("UI");
        EnemyMask = LayerMask.GetMask("Shootable");
        Debug.Log("UiMask is ====== " + UiMask.ToString());
        if (playerRigidbody == null)
        {
            Debug.Log("playerRigidbody is null ====== please check rigidbody");
        }

        // If the table or the record is missing, PlayerValue keeps its inspector values.
        m_player = SNTableManager.Instance.mTemplateCharacterTable;

        if (m_player != null)
        {
            m_playerInfo = m_player.GetTableRecordByIndex(0);
            if(m_playerInfo != null)
            {
                PlayerValue.m_index = m_playerInfo.m_index;
                PlayerValue.m_obj_name = m_playerInfo.m_obj_name;
                PlayerValue.m_score = m_playerInfo.m_score;
                PlayerValue.m_HP = m_playerInfo.m_HP;
                PlayerValue.m_att = m_playerInfo.m_att;
                PlayerValue.m_speed = m_playerInfo.m_speed;
                PlayerValue.m_skill = m_playerInfo.m_skill;
                PlayerValue.m_demage = m_playerInfo.m_demage;
            }
        }
        m_player_state = GetComponent<Animator>();

        // Creates an empty scene object whose only use is as the LookAt target.
        m_Tm = new GameObject().transform;


    }
    void SetVisibleMoveImg(int Index)
    {
    }

    void FixedUpdate()
    {
        // Once the player is dead, all input and targeting stop until OnClickViewAd clears the
        // flag.
        if (m_bDead)
        {
            return;
        }
        else if (PlayerValue.m_HP <= 0)
        {
            //dead animation change 
            m_player_state.Play("SOA_Dead");
            // The death state is also entered here, which covers HP lowered outside TakeDemage
            // because PlayerValue is public. Setting m_bDead makes this run only once.
            m_player_state.bodyRotation = Quaternion.identity;
            m_player_state.rootRotation = Quaternion.identity;

            //if dead , idle ring stop
            m_soa_ring.Play("stop");

            //set dead
            m_bDead = true;
            return;
        }
        

        // Enemies are found by tag on every physics step, before any touch is read.
        GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");

        if (m_MainCamera != null && m_MainCamera.gameObject.activeInHierarchy)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began) //pad down
                {
                    if (!m_bMouse)
                    {
                        // Only touches left of screen x 540 act as the pad. Touches further right
                        // never start or steer movement.
                        if (t.position.x < 540.0f)
                        {
                            playerPos = t.position;
                            m_bMouse = true;
                        }
                    }
                }
                else if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) // pad move
                {
                    // animation play
                    if (!m_bShoot)
                    {
                        if (t.position.x < 540.0f)
                        {
                            playerToMouse.x = t.position.x - playerPos.x;
                            playerToMouse.z = t.position.y - playerPos.y;
                            // The offset from anchor to finger maps screen x to world x and screen
                            // y to world z, then is normalized so only its direction matters. Step
                            // length is 0.035 × m_speed × Time.deltaTime, so m_speed 100 with a
                            // 0.02 s physics step moves 0.07 units.
                            playerToMouse = playerToMouse.normalized * 0.035f * PlayerValue.m_speed * Time.deltaTime;
                            playerToMouse.y = 0.0f;

                            m_Tm.position = new Vector3(transform.position.x + playerToMouse.x,
                                                  transform.position.y + playerToMouse.y,
                                                  transform.position.z + playerToMouse.z);

                            // The body turns toward the movement direction before moving, since
                            // m_Tm sits exactly one step ahead.
                            playerRigidbody.transform.LookAt(m_Tm);   // k slow
                            playerRigidbody.MovePosition(transform.position + playerToMouse);
                            // While a hit reaction runs, the Move animation is held back so it
                            // does not cut the reaction short.
                            if (!Damage_flag)
                            {
                                m_player_state.Play("Move");
                                m_soa_ring.Play("idle");
                            }
                        }
                    }
                    else    // Shoot state: move without turning
                    {
                        if (t.position.x < 540.0f)
                        {
                            playerToMouse.x = t.position.x - playerPos.x;
                            playerToMouse.z = t.position.y - playerPos.y;
                            playerToMouse = playerToMouse.normalized * 0.035f * PlayerValue.m_speed * Time.deltaTime;
                            playerToMouse.y = 0.0f;

                            // In the shoot state the body keeps facing its target and only slides.
                            playerRigidbody.MovePosition(transform.position + playerToMouse);
                            if (!Damage_flag)
                            {
                                m_player_state.Play("Move");
                                m_soa_ring.Play("idle");
                            }
                        }
                    }
                }

                else if (t.phase == TouchPhase.Ended) // pad up
                { 

                    if (!Damage_flag)
                    {
                        
                        m_player_state.Play("Idle");
                        m_soa_ring.Play("idle");
                    }
                    // Any touch that ends, on either side of the screen, releases the pad and
                    // clears the shoot state.
                    m_bMouse = false;
                    m_bShoot = false;
                }
            }

            // Enemies are checked in tag-search order. The first one inside EnemyDistance while
            // shooting is chosen and the loop stops.
            if (enemy.Length >= 1)
            {
                foreach (GameObject e in enemy)
                {
                    float dis = System.Math.Abs(Vector3.Distance(e.transform.localPosition, playerRigidbody.transform.localPosition));
                    if (dis < EnemyDistance && m_bShoot)
                    {
                        //soa target change
                        playerRigidbody.transform.LookAt(e.transform);
                        if (m_ring != null)
                        {
                            m_ring.Play("Target");
                        }
                        if(m_ring_inner != null)
                        {
                            m_ring_inner.Play("Target");
                        }
                        
                        break;
                    }
                    else if (m_ring != null && !ring_change)
                    {
                        // When the enemy is out of range or the player is not shooting, the ring
                        // plays its distance animation once and CountRing locks it for three
                        // seconds.
                        ring_change = true;
                        m_ring.Play("SOA_target_dis");
                        if (m_ring_inner != null)
                        {
                            m_ring_inner.Play("SOA_target_dis_in");
                        }
                        StartCoroutine(CountRing());
                    }
                }
            }

        }
    }

    IEnumerator CountRing()
    {
        // Keeps ring_change set for three seconds so FixedUpdate does not restart the distance
        // animation on every step.
        yield return new WaitForSeconds(3f);
        ring_change = false;
        StopCoroutine(CountRing());
    }

    void Update()
    {
    }
    IEnumerator ChangeDemageNoDelay()
    {
        // Waits one frame, then plays the same short reaction as ChangeDemage.
        yield return null;
        m_player_state.Play("SOA_Dead");
        m_player_state.bodyRotation = Quaternion.identity;
        m_player_state.rootRotation = Quaternion.identity;
        m_soa_ring.Play("stop");
        yield return new WaitForSeconds(0.1f);
        m_player_state.Play("Idle");
        m_soa_ring.Play("idle");
        Damage_flag = false;
        StopCoroutine(ChangeDemageNoDelay());
    }

    IEnumerator ChangeDemage(float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay, the SOA_Dead clip plays for 0.1 s as a flinch, then Idle returns and
        // Damage_flag is cleared so movement animations can play again.
        m_player_state.Play("SOA_Dead");
        m_player_state.bodyRotation = Quaternion.identity;
        m_player_state.rootRotation = Quaternion.identity;
        m_soa_ring.Play("stop");
        yield return new WaitForSeconds(0.1f);
        m_player_state.Play("Idle");
        m_soa_ring.Play("idle");
        Damage_flag = false;
        StopCoroutine(ChangeDemage(delay));
    }


    //To display special skill effect
    IEnumerator HitEffect_Soa(Vector3 hitPoint, float delay)
    {
        // The delay lines the effect up with the hit reaction that TakeDemage starts for the same
        // enemy type.
        yield return new WaitForSeconds(delay);
        foreach (CPlayerEff t in m_Eff)
        {
            if (t.mDemagePaticle == null)
                continue;

            if (t.myPosition)
            {
                if (t.moveY)
                {
                    // moveY keeps the player's x and z but places the effect at the fixed height
                    // distanceY.
                    t.mDemagePaticle.transform.position = new Vector3(transform.position.x, t.distanceY, transform.position.z);
                }
                else
                {
                    t.mDemagePaticle.transform.position = transform.position;
                }

                t.mDemagePaticle.Play();
                if (t.Sfx != null)
                {
                    gunAudio.PlayOneShot(t.Sfx, 0.9f);
                }
            }
            else
            {
                // Effects not tied to the player go to the hit point passed in from TakeDemage.
                if (t.moveY)
                {
                    t.mDemagePaticle.transform.position = new Vector3(hitPoint.x, t.distanceY, hitPoint.z);
                }
                else
                {
                    t.mDemagePaticle.transform.position = hitPoint;
                }
                t.mDemagePaticle.Play();
                if (t.Sfx != null)
                {
                    gunAudio.PlayOneShot(t.Sfx, 0.9f);
                }
            }
        }
        StopCoroutine(HitEffect_Soa(hitPoint, delay));
    }

    public void TakeDemage(int hit, Vector3 hitPoint, int EnemyIndex)
    {
        // Set even when the player is dead, and cleared only by a reaction coroutine or
        // OnClickViewAd.
        Damage_flag = true;

        //start Soa effect 
        if (EnemyIndex <= 10)
        {
            // The effect delay depends on enemy type: 10 or less waits 0.3 s, 16 to 18 wait 0.5 s,
            // and anything else, such as 11 to 15 or 19 and above, waits 0.01 s.
            StartCoroutine(HitEffect_Soa(hitPoint, 0.3f));
        }
        else if (EnemyIndex == 16 || EnemyIndex == 17 || EnemyIndex == 18)
        {
            StartCoroutine(HitEffect_Soa(hitPoint, 0.5f));
        }
        else
        {
            StartCoroutine(HitEffect_Soa(hitPoint, 0.01f));
        }

        // Effects still play on a dead player because this check comes after them.
        if (m_bDead)
            return;

        // HP can go below zero: 5 HP hit for 8 leaves -3, which still counts as dead.
        PlayerValue.m_HP -= hit;   //current hp
        if (PlayerValue.m_HP <= 0)
        {
            //dead animation change 
            m_player_state.Play("SOA_Dead");
            m_player_state.bodyRotation = Quaternion.identity;
            m_player_state.rootRotation = Quaternion.identity;
            m_soa_ring.Play("stop");
            m_bDead = true;
        }
        //up to 10 : Nomal Monster
        else if (EnemyIndex <= 10)
        {
            // Each reaction uses the same delay as its effect, so the flinch and the effect start
            // together.
            StartCoroutine(ChangeDemage(0.3f));
        }
        //16 17 18 : Ghost Enemy
        else if (EnemyIndex == 16 || EnemyIndex == 17 || EnemyIndex == 18)
        {
            StartCoroutine(ChangeDemage(0.5f));
        }
        else
        {
            StartCoroutine(ChangeDemageNoDelay());
        }
    }

    public bool isDead()
    {
        return m_bDead;
    }

    /* -------------------------------------------------------------  mouse */
    public void OnClickShoot()
    {
    }
    public void OnClickViewAd()
    {
        // Revival does not restore HP, so it only works once HP has already been raised above
        // zero. The idle animations then resume and both flags are cleared.
        if (PlayerValue.m_HP > 0)
        {
            m_player_state.Play("Idle");
            //idle ring start
            m_soa_ring.Play("idle");
            m_bDead = false;
            Damage_flag = false;
        }
    }

    public void AliveAttack(float radius)
    {
        //touch on hit enemy

        Collider[] cols = Physics.OverlapSphere(transform.position, radius, EnemyMask);
        // Every Shootable collider within the radius of the player counts, so an enemy with
        // several colliders in range gets AliveDeath once per collider.
        for (int i = 0; i < cols.Length; i++)
        {
            Rigidbody targetRigidbody = cols[i].GetComponent<Rigidbody>();

            if (targetRigidbody)
            {
                SNEnemy entityDie = targetRigidbody.GetComponent<SNEnemy>();

                if (entityDie)
                {
                    entityDie.AliveDeath();
                }
            }
        }
    }

    //Shoot special animationpost set
    public void OnShootAniChange()
    {
        // Returns the body to Move after a shoot animation, unless the player has no HP left.
        if (PlayerValue.m_HP > 0)
        {
            m_player_state.Play("Move");
            m_soa_ring.Play("idle");
        }
    }
}
