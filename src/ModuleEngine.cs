/*
 * Turns an engine's contrail particles on or off each physics step, based on altitude, thrust and
 * speed.
 */
using UnityEngine;

class Contrail : MonoBehaviour
{
    public ParticleSystem contrail;
    public float contrailAlt = 5000;
    public float contrailSpeed = 50;

    public bool contrailsOn = false;

    public ModuleEngine engine;

    void Start()
    {
        contrail = GetComponentInChildren<ParticleSystem>();
        ContrailsOff();
    }

    void FixedUpdate()
    {
        if (engine != null)
        {
            // With waterHeight 0, a height of 6000, speed 60 and positive thrust, the default
            // thresholds make this true.
            var state = transform.position.y > contrailAlt + WaterPhysics.waterHeight && engine.finalThrust > 0 && engine.rb.velocity.magnitude > contrailSpeed;
            // Play and Stop are called only when the state changes, not on every step.
            if(state != contrailsOn)
            {
                contrailsOn = !contrailsOn;
                if (contrailsOn)
                    ContrailsOn();
                else ContrailsOff();
            }
        }
    }

    void ContrailsOn()
    {
        contrailsOn = true;
        contrail.Play();
    }

    void ContrailsOff()
    {
        contrailsOn = false;
        contrail.Stop();
    }

    /// <summary>
    /// Clearing engine stops FixedUpdate from toggling the particles, and the object is destroyed
    /// after 60 seconds.
    /// </summary>
    public void Detach()
    {
        transform.parent = null;
        engine = null;

        Destroy(gameObject, 60);
    }
}
