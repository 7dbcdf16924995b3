/*
 * Counts down a brick's hit points on each collision. At zero it destroys the brick, adds one to
 * the shared score, and spawns the first power-up prefab if one is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class BrickController : MonoBehaviour
{
    public BrickController()
    {
        powerUpChance = 3;
    }

    public int pointValue;

    public int hitPoints;

    public int powerUpChance;

    public GameObject[] powerUpPrefabs;

    public Material[] materials;

    private UnityEngine.Component other;

    public virtual void Start()
    {
        renderer.material = materials[0];
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // A two-hit brick switches to its second material when its first hit point is lost, as 2
        // drops to 1.
        if (hitPoints == 2)
        {
            gameObject.renderer.material = materials[1];
        }
        hitPoints--;
        if (hitPoints <= 0)
        {
            Die();
        }
    }

    public virtual void Die()
    {
        UnityEngine.Object.Destroy(gameObject);
        PaddleController.incrementScore();
        if (powerUpPrefabs.Length > 0)
        {
            Instantiate(powerUpPrefabs[0], transform.position, Quaternion.identity);
        }
    }

    public virtual void Main()
    {
    }
}
