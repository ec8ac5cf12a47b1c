/*
 * Moves the player rigidbody on the ground plane from the Horizontal and Vertical axes on each
 * physics step. It flips the sprite model toward horizontal input and drives the Run and Obj
 * animator bools. While the player moves, footstep audio switches between the park and cement
 * sources according to isParque, which ChangeZone sets.
 */
using UnityEngine;
using DG.Tweening;

public class MovementCharacter : MonoBehaviour
{
    public Rigidbody rb;
    public Transform model;
    public Animator anim;
    public float speed = 5;
    public float speedMax = 5;
    public bool haveItem;
    public AudioSource audioCement;
    public AudioSource audioParque;
    public bool isParque;

    public void ChangeZone(bool parque)
    {
        isParque = parque;
    }

    void FixedUpdate()
    {

        float hor = Input.GetAxis("Horizontal");
        float ver = Input.GetAxis("Vertical");

        // Vertical velocity is reset to zero on every step.
        rb.velocity = new Vector3(hor * speed, 0, ver * speed);
        Vector3 clampedVelocity = rb.velocity;
        // The clamp is per axis, so with speed 5 and speedMax 3, full diagonal input gives (3, 0,
        // 3), a magnitude of about 4.24.
        clampedVelocity.x = Mathf.Clamp(rb.velocity.x, -speedMax, speedMax);
        clampedVelocity.z = Mathf.Clamp(rb.velocity.z, -speedMax, speedMax);
        rb.velocity = clampedVelocity;

        if (hor > 0)
        {
            model.DORotate(Vector3.up * 180, 0.2f);
        }
        else if (hor < 0)
        {
            model.DORotate(Vector3.up * 0, 0.2f);
        }


        if (Mathf.Abs(rb.velocity.x) > 0 || Mathf.Abs(rb.velocity.z) > 0)
        {
            anim.SetBool("Run", true);
            if (isParque)
            {
                // Zero-duration fades set the volume at once.
                audioParque.DOFade(1, 0f);
                audioCement.DOFade(0, 0f);
            }
            else
            {
                audioParque.DOFade(0, 0f);
                audioCement.DOFade(1, 0f);
            }
            
        }
        else
        {
            audioParque.DOFade(0, 0f);
            audioCement.DOFade(0, 0f);
            anim.SetBool("Run", false);
        }
        

        anim.SetBool("Obj", haveItem);
    }

    public void ChangeMaxSpeed(float newSpeed)
    {
        speedMax = newSpeed;
    }
}
