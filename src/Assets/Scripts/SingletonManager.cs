/*
 * Keeps one persistent manager object. The singleton property finds or creates it on first access,
 * Awake removes extra copies, and GetSingle hangs other components on the same GameObject so they
 * share its lifetime. Init runs once per instance and also makes sure the Progression PlayerPrefs
 * key exists and is not negative.
 */
using UnityEngine;

public class SingletonManager : MonoBehaviour
{
    public bool dontDestroyOnLoad = true;

    static SingletonManager _instance;

    static SingletonManager _singleton;
    public static SingletonManager singleton
    {
        get
        {
            if(_singleton == null)
            {
                // An instance already in the scene is adopted before a new GameObject is built.
                SingletonManager singleton = FindObjectOfType<SingletonManager>(); 

                if (singleton)
                {
                    singleton.Init();
                }
                else
                {
                    CreateSingleton();
                }
            }
            return _singleton;
        }
    }


    private void Awake()
    {
        if (_singleton != null && _singleton != this)
        {
            Destroy(gameObject);
            return;
        }

        Init();

    }

    bool initted;
    void Init()
    {
        if (initted) return;
        initted = true;

        _singleton = this;
        if (dontDestroyOnLoad)
        {
            // DontDestroyOnLoad only applies to root objects, so the parent is cleared first.
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
        }

        if (!PlayerPrefs.HasKey("Progression") || PlayerPrefs.GetInt("Progression") < 0) PlayerPrefs.SetInt("Progression", 0);
    }
    static void CreateSingleton()
    {
        GameObject singletonObj = new GameObject("GameManager");
        _singleton = singletonObj.AddComponent<SingletonManager>();
        _singleton.Init();
    }

    public static T GetSingle<T>() where T: MonoBehaviour
    {
        T singleton = SingletonManager.singleton.GetComponent<T>();
        if(singleton == null)
        {
            // A missing component is added on first request, so later calls return that same
            // instance.
            singleton = SingletonManager.singleton.gameObject.AddComponent<T>();
        }
        return singleton;
    }
    public void SaveProgress()
    {

    }

    private void Update()
    {
        
    }
}
