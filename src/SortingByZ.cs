using UnityEngine;
 
public class SortingByZ : MonoBehaviour {
     
    SpriteRenderer spriteRenderer;
 
    // Use this for initialization
    void Start () {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }
     
    // Update is called once per frame
    void Update () {
        // Lower z draws in front; z 2.7 truncates to order -2.
        spriteRenderer.sortingOrder = -(int)transform.position.z;
    }
}
