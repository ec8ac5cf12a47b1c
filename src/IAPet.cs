/*
 * Drives a pet's NavMeshAgent toward its target each frame and stops it within 2.5 units. It flips
 * the sprite model toward the horizontal velocity and sets the Run animation while it moves. Owner
 * sets target and following when the pet meets its owner, then starts Ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class IAPet : MonoBehaviour
{
    public int idPet;
    public NavMeshAgent pet;
    public Transform target;
    public Transform model;
    public Animator anim;

    public Item itemPet;
    public DOTweenAnimation floating;

    public enum FOLLOWING
    {
        ITEM,
        NOTHING,
        MASTER

    }
    public FOLLOWING following = FOLLOWING.NOTHING;    


    void Update()
    {
        
        if (pet.velocity.x > 0f)
        {
            model.DORotate(Vector3.up * 180, 0.2f);
        }
        else if (pet.velocity.x < 0f)
        {
            model.DORotate(Vector3.up * 0, 0.2f);
        }

        if (target != null)
        {
            pet.SetDestination(target.position);
        }

        // This stop is what Owner.Trascender waits for before it starts the farewell sequence.
        if (pet.remainingDistance < 2.5f)
        {
            pet.isStopped = true;
        }
        else
        {
            pet.isStopped = false;
        }


        if (Mathf.Abs(pet.velocity.x) > 0 || Mathf.Abs(pet.velocity.z) > 0)
        {
            anim.SetBool("Run", true);
        }
        else
        {
            anim.SetBool("Run", false);
        }
        
        
    }

    /// <summary>
    /// Plays Found, rises and fades over about 5 seconds, then destroys the pet 8 seconds after the
    /// start.
    /// </summary>
    public IEnumerator Ending()
    {
        anim.SetBool("Found", true);
        yield return new WaitForSeconds(2f);
        floating.DOKill();
        model.DOLocalMoveY(5, 5f);
        model.GetComponent<SpriteRenderer>().DOFade(0,4.5f);
        yield return new WaitForSeconds(6f);
        Destroy(gameObject);
    }
}
