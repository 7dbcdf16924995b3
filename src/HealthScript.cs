/*
 * Spins the pickup with a forward torque every frame. When it touches the "Paddle"-tagged object,
 * it destroys itself and gives the paddle one more life.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthScript : MonoBehaviour
{

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        rigidbody.AddTorque(UnityEngine.Vector3.forward * 10);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Paddle"))
        {
            UnityEngine.Object.Destroy(gameObject);
            PaddleController.addLives();
        }
    }

    public virtual void Main()
    {
    }
}
