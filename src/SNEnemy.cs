/*
 * Drives one monster: Start copies its stats from a monster table record into MonsterValue and
 * finds the player, then Update chases the player with the NavMeshAgent and fires attacks or
 * projectile skills through the SNEnemyAttack on the same object when in range. The two timers,
 * timer and skilltimer, are reset together by every attack or skill, so both actions share one
 * cooldown clock. TakeDemage lowers HP and calls Death, which awards score and flags the monster
 * dead; the next Update starts sinking it and schedules its destruction.
 */
using UnityEngine;
using System;

public class SNEnemy : MonoBehaviour
{
    [Serializable]
    public class CMonsterInfo
    {
        public string m_obj_name;       // 이름
        public int m_score;		        // 획득 점수
        public int m_HP;					// 체력
        public int m_att;				// 공격력
        public int m_speed;				// 속도
        public bool m_skill;			// 스킬사용
        public int m_demage;             // 타격시 아픔에 대한 값 0~1
        public float m_att_speed;           // 공격 딜레이
        public float m_skill_speed;           // 스킬 딜레이
    }

    private TemplateMonsterTable m_monster = null;
    private TemplateMonsterTableRecord m_monsterInfo = null;



    /// <summary>
    /// The table position is MonsterIndex minus one, but 0 and 1 both select record 0; for example
    /// 5 selects record 4.
    /// </summary>
    public int MonsterIndex;

    // 몬스터정보
    public CMonsterInfo MonsterValue;

    CapsuleCollider m_col;
    SphereCollider m_scol;
    Animator anim;
    bool bDead;
    bool bSink;
    NavMeshAgent nav;
    GameObject player;
    SNPlayer playerinfo;
    ParticleSystem hitParticles;
    SNScoreManager score_mgr;
    float timer;
    float skilltimer;
    /// <summary>
    /// The real attack interval also adds the monster's m_att_speed; with the default 8.5 and
    /// m_att_speed 1.5, attacks repeat every 10 seconds while in range.
    /// </summary>
    public float timeBetweenAttacks = 8.5f;     // The time in seconds between each attack.
    public float timeBetweenSkill = 5.5f;     // The time in seconds between each skill.
    public float timeDeathDelay = 0.7f;
    /// <summary>
    /// Counted from the start of sinking, so with both defaults the body moves down for about 0.8
    /// seconds at one unit per second before it is destroyed.
    /// </summary>
    public float timeDestroyDelay = 1.5f;
    public float m_DistanceAttack = 7.0f;
    public float m_DistanceSkill = 7.0f;
    private SNEnemyAttack m_CAttack;
    /// <summary>
    /// These let the first attack and the first skill fire at once, without waiting for a cooldown.
    /// </summary>
    private bool m_FirstAttack;
    private bool m_FirstSkill;

    void Start()
    {
        m_FirstAttack = false;
        m_FirstSkill = false;
        m_monster = SNTableManager.Instance.mTemplateMonsterTable;

        // Without the table nothing below runs, and nav, player and the other references stay
        // unset for Update.
        if (m_monster != null)
        {
            if (MonsterIndex != 0)
            {
                m_monsterInfo = m_monster.GetTableRecordByIndex(MonsterIndex - 1);
            }
            else
            {
                m_monsterInfo = m_monster.GetTableRecordByIndex(0);
            }

            if (m_monsterInfo != null)
            {
                MonsterValue.m_obj_name = m_monsterInfo.m_obj_name;
                MonsterValue.m_score = m_monsterInfo.m_score;	   // 획득 점수
                MonsterValue.m_HP = m_monsterInfo.m_HP;					// 체력
                MonsterValue.m_att = m_monsterInfo.m_att;				// 공격력
                MonsterValue.m_speed = m_monsterInfo.m_speed;				// 속도
                MonsterValue.m_skill = m_monsterInfo.m_skill;			// 스킬사용
                MonsterValue.m_demage = m_monsterInfo.m_demage;             // 타격시 아픔에 대한 값 0~1
                MonsterValue.m_att_speed = m_monsterInfo.m_att_speed;           // 공격 딜레이
                MonsterValue.m_skill_speed = m_monsterInfo.m_skill_speed;           // 스킬 딜레이
            }

            // Capsule Collider
            m_col = GetComponent<CapsuleCollider>();
            m_scol = GetComponent<SphereCollider>();
            anim = GetComponent<Animator>();            // Animator component
            bDead = false;
            bSink = false;
            nav = GetComponent<NavMeshAgent>();
            // The table speed is divided by 100, so m_speed 350 gives an agent speed of 3.5.
            nav.speed = MonsterValue.m_speed / 100.0f;
            player = GameObject.FindGameObjectWithTag("Player");
            playerinfo = player.GetComponent<SNPlayer>();
            hitParticles = GetComponentInChildren<ParticleSystem>();
            m_CAttack = GetComponent<SNEnemyAttack>();
        }
    }


    void Update()
    {
        if (this == null) return;

        // Looked up again each frame until an object tagged HUD exists, because Death adds score
        // through it.
        if (score_mgr == null)
        {
            GameObject obj = GameObject.FindGameObjectWithTag("HUD");
            if (obj != null)
            {
                score_mgr = obj.GetComponentInChildren<SNScoreManager>();
            }
        }

        float distance = Vector3.Distance(transform.position, player.transform.position);

        timer += Time.deltaTime;        // 타이머 시간을 측정
        skilltimer += Time.deltaTime;        // 타이머 시간을 측정

  

        // 몬스터가 살아 있는 상태라면.
        if (MonsterValue.m_HP > 0 && playerinfo.PlayerValue.m_HP > 0)
        {
            if (nav != null)//추적
            {
                // The agent is switched off while a skill plays and is switched back on only once
                // the player is at least m_DistanceAttack away and more than 2 seconds have passed
                // since timer was last reset.
                if (nav.enabled == false)
                {
                    if (distance >= m_DistanceAttack)
                    {
                        if (timer > 2.0f)
                        { 
                            timer = 0.0f;
                            nav.enabled = true;
                        }
                    }
                }
                if (nav.enabled == true)
                {
                    nav.SetDestination(player.transform.position);
                }
            }

            // Within skill range, a monster with a skill opens with one at once, then attacks when
            // also within attack range or repeats the skill on its cooldown when farther away; a
            // monster without a skill only attacks.
            if (distance < m_DistanceSkill)
            {
                if (MonsterValue.m_skill)
                {
                    if (m_FirstSkill == false)
                    {
                        m_FirstSkill = true;
                        if (MonsterValue.m_HP > 0)
                        {
                            skilltimer = 0.0f;
                            timer = 0.0f;
                            if (MonsterValue.m_skill)
                            {
                                anim.Play("Skill");
                                m_CAttack.OnSkill(MonsterValue.m_att);
                                // Stopping the agent keeps the monster in place while casting; the
                                // re-enable check above later restarts the chase.
                                nav.enabled = false;
                            }
                        }
                    }
                    else
                    {

                        // This attack path is reached only after the first skill, so a monster
                        // with a skill never opens with a plain attack.
                        if (distance < m_DistanceAttack)
                        {
                            if (m_FirstAttack == false)
                            {
                                m_FirstAttack = true;
                                if (MonsterValue.m_HP > 0)
                                {
                                    anim.Play("Attack");
                                    // The sphere collider's radius serves as the melee reach
                                    // passed to OnAttack.
                                    m_CAttack.OnAttack(MonsterValue.m_att, m_scol.radius);
                                    skilltimer = 0.0f;
                                    timer = 0.0f;
                                }
                            }
                            else
                            {
                                if ((timer >= (timeBetweenAttacks + MonsterValue.m_att_speed)) && MonsterValue.m_HP > 0)
                                {
                                    anim.Play("Attack");
                                    skilltimer = 0.0f;
                                    timer = 0.0f;
                                    m_CAttack.OnAttack(MonsterValue.m_att, m_scol.radius);
                                }
                            }
                        }
                        else
                        {
                            // The skill cooldown is timeBetweenSkill plus m_skill_speed, for
                            // example 5.5 + 0.5 = 6 seconds, counted from the last attack or
                            // skill.
                            if ((skilltimer >= (timeBetweenSkill + MonsterValue.m_skill_speed))  && MonsterValue.m_HP > 0)
                            {
                                skilltimer = 0.0f;
                                timer = 0.0f;
                                if (MonsterValue.m_skill)
                                {
                                    anim.Play("Skill");
                                    m_CAttack.OnSkill(MonsterValue.m_att);
                                    nav.enabled = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (distance < m_DistanceAttack)
                    {
                        if (m_FirstAttack == false)
                        {
                            m_FirstAttack = true;
                            if (MonsterValue.m_HP > 0)
                            {
                                anim.Play("Attack");
                                timer = 0.0f;
                                skilltimer = 0.0f;
                                m_CAttack.OnAttack(MonsterValue.m_att, m_scol.radius);
                            }
                        }
                        else
                        {
                            if ((timer >= (timeBetweenAttacks + MonsterValue.m_att_speed)) && MonsterValue.m_HP > 0)
                            {
                                anim.Play("Attack");
                                timer = 0.0f;
                                skilltimer = 0.0f;
                                m_CAttack.OnAttack(MonsterValue.m_att, m_scol.radius);
                            }
                        }
                    }
                }
            }
        }
        else
        {   // 몬스터가 죽었을때.
            // Reached when either the monster or the player has no HP left; if only the player is
            // down, bDead stays false and the monster just stands still.
            if (nav != null)
                nav.enabled = false;

            // 몬스터가 죽었을때 처리.
            if (bSink)//죽었을때
            {
                // Moves down one unit per second after the delay until the Destroy scheduled in
                // StartSinking removes the object.
                if(timer >= timeDeathDelay)
                {
                    transform.Translate(-Vector3.up * Time.deltaTime);
                }
            }
            else
            {
                if (bDead)//죽었을때
                {
                    // Runs once, because bSink set here sends later frames to the sinking branch
                    // above.
                    StartSinking();
                    bSink = true;
                    timer = 0.0f;
                }
            }

        }

    }


    public void TakeDemage(int hit, Vector3 hitPoint)
    {

        // This guard keeps a dead monster from replaying hit effects or awarding its score a
        // second time.
        if (bDead)
        {
            return;
        }

        hitParticles.transform.position = hitPoint;
        hitParticles.Play();

        MonsterValue.m_HP -= hit;

        if (MonsterValue.m_HP <= 0)
        {
            Death();
        }
    }



    void Death()
    {
        // TakeDemage reaches this only once because of its bDead guard, so the score is added a
        // single time.
        score_mgr.score += MonsterValue.m_score;    // 몬스터의 스코어를 더한다.
        score_mgr.UpdateScore();

        bDead = true;
        anim.Play("Death");
        m_col.enabled = false;
    }


    void StartSinking()
    {
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;

        Destroy(gameObject, timeDestroyDelay);
    }
    
    public bool isDead()
    {
        return bDead;
    }

    /// <summary>
    /// Kills the monster without awarding score or playing hit particles; Update then sinks and
    /// destroys it like any other death.
    /// </summary>
    public void AliveDeath()
    {
        MonsterValue.m_HP = 0;

        bDead = true;
        anim.Play("Death");
        m_col.enabled = false;
    }
}
