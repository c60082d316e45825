using UnityEngine;

public class DestroyAudioEnd : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
        if (!audio.isPlaying)
        {
            Destroy(gameObject);
        }
	}
}
