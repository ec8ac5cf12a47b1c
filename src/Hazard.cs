/*
 * Raises the inspector-assigned onEnter and onExit events when a collider tagged Player enters or
 * leaves this trigger. Colliders with any other tag are ignored.
 */
using UnityEngine;
using UnityEngine.Events;
 
public class Hazard : MonoBehaviour
{
    public UnityEvent onEnter;
    public UnityEvent onExit;
     
     
    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("Player"))
            if (onEnter != null)
                onEnter.Invoke();
    }
    
     
    void OnTriggerExit (Collider other)
    {
        if (other.CompareTag("Player"))
            if (onExit != null)
                onExit.Invoke();
    }
}
