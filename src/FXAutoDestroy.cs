/*
 * Destroys its own object once the attached particle system has no live particles.
 */
using UnityEngine;

public class FXAutoDestroy : MonoBehaviour
{
    private ParticleSystem ps;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if(!ps.IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
