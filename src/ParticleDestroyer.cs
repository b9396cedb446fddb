/*
 * Destroys its game object lifeTime seconds after it is enabled.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
    [SerializeField]
    private float lifeTime;

    private void OnEnable()
    {
        Destroy(gameObject, lifeTime);
    }
}
