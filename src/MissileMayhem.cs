/*
 * Pulls every live particle of this object's ParticleSystem toward Target each frame by
 * overwriting its velocity.
 */
using UnityEngine;

public class MissileMayhem : MonoBehaviour
{

    public ParticleSystem p;
    public ParticleSystem.Particle[] particles;
    public Transform Target;
    public float affectDistance;
    public float strength;
    // Use this for initialization
    void Start()
    {
        p = GetComponent<ParticleSystem>();

        sqrDist = affectDistance * affectDistance;
    }

    private float sqrDist;
    private Transform thisTransform;

    // Update is called once per frame
    void Update()
    {
        // Sized to the current particle count so GetParticles fills every live particle.
        particles = new ParticleSystem.Particle[p.particleCount];
        p.GetParticles(particles);

        for (int i = 0; i < particles.Length; i++)
        {
            // Pull grows with age and distance: a particle 0.5 s old, 4 units away, with strength
            // 2 moves at 0.5 * 2 * 4 = 4 units per second.
            float pullSpeed = (particles[i].startLifetime - particles[i].remainingLifetime) * (strength * Vector3.Distance(Target.position, particles[i].position));
            particles[i].velocity = (Target.position - particles[i].position).normalized * pullSpeed;
        }

        p.SetParticles(particles, particles.Length);

    }
}
