using UnityEngine;

public class ParticleDestroy : MonoBehaviour {
	private ParticleSystem _particle;
	// Use this for initialization
	void Start () {
		_particle = this.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// This also destroys a system that never started playing.
		if (!_particle.isPlaying) {
			Destroy(this.gameObject);
		}
	}
}
