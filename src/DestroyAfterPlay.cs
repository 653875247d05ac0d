/*
 * Keeps this object alive across scene loads, then destroys it after its AudioSource clip's length
 * in seconds.
 */
using UnityEngine;

public class DestroyAfterPlay : MonoBehaviour
{

	// Use this for initialization
	void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        Invoke("Des",GetComponent<AudioSource>().clip.length);
	}

    private void Des()
    {
        Destroy(this.gameObject);
    }
}
