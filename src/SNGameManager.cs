/*
 * Keeps a single persistent manager object that owns the image and prefab cache components and
 * hands them out to other code. The Instance getter builds that object on first use. Awake
 * registers the first copy and discards any later ones. Prefab lookups go through the prefab
 * component that Init finds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SNGameManager : MonoBehaviour
{
    private static SNGameManager instance = null;

    string sLevelName;
    public string m_LevelName
    {
        get { return sLevelName; }
        private set { sLevelName = value.ToString(); }
    }

    //Caasche Class
    SNImageCache cache;
    SNprefabCashe prefabs;


    public static SNGameManager Instance
    {
        get
        {
            if (instance == null)
            {
                // create a GameManager object
                var type = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;
                // The object is named after the declaring class, here SNGameManager.
                var manager = new GameObject(type.Name);

                //add ImageCache Components
                manager.AddComponent<SNImageCache>();
                manager.AddComponent<SNprefabCashe>();

                // The caches are added first because AddComponent runs Awake at once, and Init
                // inside that Awake looks them up with GetComponent. instance is still null during
                // that Awake, so the new component registers itself.
                instance = manager.AddComponent<SNGameManager>();

                // set "dont destroy on scene"
                DontDestroyOnLoad(manager);
            }

            // done
            return instance;
        }
    }

    void Awake()
    {
        //only one GameManager exists
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            // Only this component is removed and the object is deactivated, so the extra copy
            // stops running while its other components stay.
            Destroy(this);
            gameObject.SetActive(false);
            return;
        }

        //images load
        Init();
    }

    public void Init()
    {
        //load the component
        cache = gameObject.GetComponent<SNImageCache>();
        prefabs = gameObject.GetComponent<SNprefabCashe>();

        // load images and prefabs
        Load_image();
        Load_prefabs();
    }

    //Destroy GameManager
    void OnApplicationQuit()
    {
        // With the static cleared, a later call to the getter builds a new manager.
        instance = null;
    }

    //Function to loads images
    void Load_image()
    {

    }

    //Function to loads prefabs
    void Load_prefabs()
    {
    }

    //Load_prefabs
    public GameObject Load_prefabs(string name)
    {
        // Depends on Init having found an SNprefabCashe on the same object.
        return prefabs.get_prefab(name);
    }

    public SNImageCache get_image_cache()
    {
        return cache;
    }

    public SNprefabCashe get_prefab_cache()
    {
        return prefabs;
    }

    void Update ()
    {
	}

    #region SceneManagement

    public void LoadLevelAsync(string levelName, bool loading_scene)
    {

    }

    public void ResetGame()
    {
    }

    #endregion
}
