using UnityEngine;

public class shell : MonoBehaviour {
	public float waitTime = 2;
	public AudioSource myAudioSource;
	public AudioClip[] shellsounds;

	// Use this for initialization
	void Start () {
		// Each shell removes itself after waitTime seconds.
		Destroy (this.gameObject, waitTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision collision) {
		// Only one impact sound at a time, picked at random.
		if (!myAudioSource.isPlaying) {
			myAudioSource.clip = shellsounds[Random.Range(0, shellsounds.Length)];
			myAudioSource.Play();
		}
	}
}
