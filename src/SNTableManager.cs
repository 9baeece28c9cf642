using System;
using UnityEngine;
using System.Reflection;

public class SNTableManager : MonoBehaviour {
	private static SNTableManager instance;

	//tables
	public TemplateCharacterTable mTemplateCharacterTable;
	public TemplateMonsterTable mTemplateMonsterTable;
    public TemplateSpawnTable mTemplateSpawnTable;

	/// <summary>
	/// Creates a persistent manager and loads the tables on first access if none exists in the
	/// scene yet.
	/// </summary>
	public static SNTableManager Instance
    	{
       		get
        	{
       			if (instance == null)
            		{
					Type type = MethodBase.GetCurrentMethod ().DeclaringType;
	                	GameObject obj = new GameObject(type.Name);
		            	instance = obj.AddComponent<SNTableManager>();
		            	DontDestroyOnLoad (obj);		

		            	instance.Initialize("YOUR_TABLE_KEY");
            		}
               	return instance;
        	}
    	}

	public void Awake ()
	{
		// Keeps the first instance across scene loads; any later duplicate removes itself and
		// deactivates its object.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy (this);
			gameObject.SetActive(false);
			return;
		}

		// Disabled because it only holds tables and needs no per-frame updates.
		this.enabled = false;
	}

	/// <summary>
	/// Only missing tables are built, so calling this again does not reload existing ones.
	/// </summary>
	public void Initialize(string crptkey)
	{
		if (mTemplateMonsterTable == null) {
			mTemplateMonsterTable = new TemplateMonsterTable(crptkey);
		}

		if (mTemplateCharacterTable == null) {
			mTemplateCharacterTable = new TemplateCharacterTable(crptkey);
		}

        if (mTemplateSpawnTable == null)
        {
            mTemplateSpawnTable = new TemplateSpawnTable(crptkey);
        }
	}

	void OnApplicationQuit ()
	{
		mTemplateCharacterTable = null;
		mTemplateMonsterTable = null;
        mTemplateSpawnTable = null;
	}
}
