/*
 * Destroys its own GameObject timeToWait seconds after Start, through a delayed Invoke by method
 * name.
 */
using UnityEngine;

public class WaitAndDestroy : MonoBehaviour
{
    public float timeToWait = 1f;
    
    // Use this for initialization
    void Start ()
    {
        Invoke("Destroy", timeToWait);
    }
    
    void Destroy ()
    {
        Destroy (gameObject);
    }
}
