using UnityEngine;

public class AutoDestroyableParticleSystem : MonoBehaviour
{
	public bool DestroyOnLastPaticle;

	public ParticleSystem particles;

	// Use this for initialization
	void Start ()
	{
		particles = GetComponent<ParticleSystem>();	

		// Without DestroyOnLastPaticle, the object is removed after one duration, whatever
		// particles remain.
		if (particles != null && !DestroyOnLastPaticle) {
			Object.Destroy(gameObject, particles.duration);
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		// The object is removed only once no particles are alive and emission is off.
		if (DestroyOnLastPaticle && particles.particleCount == 0 && particles.emissionRate == 0) {
			Object.Destroy(gameObject);
		}
	}
}
