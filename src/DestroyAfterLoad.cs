using UnityEngine;

public class DestroyAfterLoad : MonoBehaviour
{

    public static DestroyAfterLoad TranInstance;

	// Use this for initialization
	void Awake()
	{
	
	}

    private void Start()
    {
        if (TranInstance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            TranInstance = this;
        }
    }

    // Update is called once per frame
    void Update ()
	{
        transform.position = Camera.main.transform.position + new Vector3 (0f,0f,10f);
	}
}
