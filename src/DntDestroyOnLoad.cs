using UnityEngine;

public class DntDestroyOnLoad : MonoBehaviour
{
    public static DntDestroyOnLoad bgMusicInstance;

    // Use this for initialization
    void Start ()
    {
        if (bgMusicInstance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            bgMusicInstance = this;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
