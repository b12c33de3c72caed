using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour
{
    private ParticleSystem ps;

    // Use this for initialization
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // An object without a ParticleSystem never destroys itself.
        if (ps && !ps.IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
