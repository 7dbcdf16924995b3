/*
 * Swaps the bearing's material depending on whether it is above the "BrownBricks" object. Once the
 * bearing leaves every camera's view, it costs a life and is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class BearingController : MonoBehaviour
{

    public Material[] materials;

    public virtual void Start()
    {
        renderer.material = materials[0];
    }

    public virtual void Update()
    {
        if (GameObject.FindWithTag("Bearing") != null && GameObject.FindGameObjectWithTag("BrownBricks") != null)
        {
            if (transform.position.y > GameObject.FindGameObjectWithTag("BrownBricks").transform.position.y)
            {
                gameObject.renderer.material = materials[1];
            }
            else
            {
                gameObject.renderer.material = materials[0];
            }
        }
    }

    public virtual void OnBecameInvisible()
    {
        // Losing the life may set game over at zero lives. With no "Bearing"-tagged object left,
        // the paddle spawns a new bearing on its next Update.
        PaddleController.decrementLives();
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
