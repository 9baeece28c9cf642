/*
 * Loads the current stage's spawn record from the shared table manager into per-slot enemy indices
 * and spawn point objects. Once OnStart is called, it creates one enemy per filled slot on a
 * repeating timer. Start and ResetEnemy fill the same two 15-slot arrays, and Spawn reads them on
 * every tick, so calling ResetEnemy after changing m_iStageCount changes what later ticks create.
 * The stage end and next flags are only stored here for other code to read and set.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SNEnemyManager : MonoBehaviour
{
    //MonstertablStruct
    TemplateSpawnTable m_spawn_data;
    TemplateSpawnTableRecord m_spawn_data_Info;

    public GameObject[] enemy;
    public GameObject[] spawnPoints;
    public int[] StageEnemy; // this is Enemy in stage 
    public int[] StageScore; // Score for the enemy in stage
    public float[] m_WaveSpawnTime; // spawn time of enemy in stage
    public int m_iStageCount = 1; // 입력값 1보다 작으면 : 없는데이터 입력으로 데이터 null처리됨
    /// <summary>
    /// Counts slots whose enemy index is not -1. Start adds to it without clearing it, while
    /// ResetEnemy sets it to zero first.
    /// </summary>
    int RandomRange;
    bool bStart;
    bool bStageEnd;
    bool bStageNext;

    List<GameObject> mEnemyPool = new List<GameObject>();


    void Start()
    {
        bStart = false;
        m_spawn_data = SNTableManager.Instance.mTemplateSpawnTable;
        Debug.Log(m_spawn_data.GetTableRecordSize().ToString());

        //Random Count reset
        if (m_iStageCount != 0)
        {
            //data load
            m_spawn_data_Info = m_spawn_data.GetTableRecordByIndex((m_iStageCount - 1));
            // Stage numbers start at 1 and records start at 0, so stage 1 reads record 0.
            // StageEnemy and spawnPoints must each hold at least 15 entries.
            for (int i = 0; i < 15; i++)
            {
                StageEnemy[i] = m_spawn_data_Info.GetIndex(i);
                if( StageEnemy[i] != -1 )
                {
                    RandomRange++;
                }

                string node = m_spawn_data_Info.GetString(i);
                //set spawnpoint object
                if (node.Equals("none"))
                    continue;

                // A slot named "none" keeps whatever spawn point the array already held. Otherwise
                // the scene object is looked up by name, and if none is found the slot is null and
                // Spawn skips it.
                spawnPoints[i] = GameObject.Find(node);
            }
        }
        else
        {
            Debug.Log("m_iStageCount must be bigger 1 !");
        }
    }

    public void OnStart()
    {
        if (enemy.Length != 0 && !bStart)
        {
            bStart = true;
            bStageEnd = false;
            bStageNext = false;
            // The stage's wave time is both the first delay and the repeat interval, so 2.5 gives
            // spawns at 2.5 s, 5 s and 7.5 s. bStart stops a second call from adding another
            // repeat, and the interval stays fixed even if m_iStageCount changes later.
            InvokeRepeating("Spawn", m_WaveSpawnTime[m_iStageCount - 1], m_WaveSpawnTime[m_iStageCount - 1]);
        }
    }

    public bool GetbStageEnd()
    {
        return bStageEnd;
    }

    public bool GetbStageNext()
    {
        return bStageNext;
    }

    public void SetbStageNext(bool bNext)
    {
        bStageNext = bNext;
    }

    public void SetbStageEnd(bool bEnd)
    {
        bStageEnd = bEnd;
    }


    public void ResetEnemy()
    {
        //data load
        m_spawn_data_Info = m_spawn_data.GetTableRecordByIndex((m_iStageCount - 1));
        RandomRange = 0;

        // When the record is missing, the previous stage's slots and spawn points stay in place,
        // with RandomRange already zeroed.
        if (m_spawn_data_Info != null )
        {
            for (int i = 0; i < 15; i++)
            {
                StageEnemy[i] = m_spawn_data_Info.GetIndex(i);
                if (StageEnemy[i] != -1)
                {
                    RandomRange++;
                }

                string node = m_spawn_data_Info.GetString(i);
                //set spawnpoint object
                if (node.Equals("none"))
                    continue;

                spawnPoints[i] = GameObject.Find(node);
            }

        }
    }

    void Spawn()
    {
        for (int i = 0; i < 15; i++)
        {
            if (spawnPoints[i] != null)
            {
                if (StageEnemy[i] != -1)
                {
                    // The table value selects the prefab, so every index other than -1 must fall
                    // inside the enemy array.
                    GameObject enemyFp = (Instantiate(enemy[StageEnemy[i]], spawnPoints[i].transform.position, spawnPoints[i].transform.rotation)) as GameObject;
                    // Spawned enemies are only collected here, and nothing in this class removes
                    // them from the list.
                    mEnemyPool.Add(enemyFp);
                }
            }
        }
    }
}
