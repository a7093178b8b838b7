// A plain stand-in for the game VTOL VR and its mod loader.
using UnityEngine;

public class VTOLMOD : MonoBehaviour
{
    public string ModFolder;

    public virtual void ModLoaded() { }
}

public class ModuleEngine : MonoBehaviour
{
    public Transform thrustTransform;
    public Rigidbody rb;
    public float finalThrust;

    void Awake()
    {
        thrustTransform = transform;
        rb = GetComponentInParent<Rigidbody>();
    }
}

public class Health : MonoBehaviour
{
    public UnityEvent OnDeath = new();
}

public static class WaterPhysics
{
    public static float waterHeight;
}
