/*
 * Fades an owner in, then turns its sprite every few seconds until its pet arrives. A Pet-tagged
 * collider entering the trigger makes the owner face it. If that pet's idPet matches idOwner, the
 * pet is sent to follow this owner and the id is recorded in ownerHappy. Trascender then waits for
 * the pet to stop, plays the found clip, floats both away and asks GameManager for the next owner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class Owner : MonoBehaviour
{
    public int idOwner;
    public bool ending;
    IAPet iAPet;

    public Transform model;
    public Animator anim;
    public DOTweenAnimation floating;
    Coroutine waiting;

    public AudioClip parejaEncontrada;

    AudioSource audioSource;


    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The handle is kept so that Trascender can stop the idle turning.
        waiting = StartCoroutine(Waiting());

        // Sets the alpha to zero at once, then fades it in over half a second.
        model.GetComponent<SpriteRenderer>().DOFade(0, 0);
        model.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Pet"))
        {
            //MIRAR EL FLIP DEL SPRITE
            if (other.transform.position.x > transform.position.x)
            {
                model.DOLocalRotate(Vector3.up * 0, 0.2f);
            }
            else
            {
                model.DOLocalRotate(Vector3.up * 180, 0.2f);
            }
            iAPet = other.GetComponent<IAPet>();
            //ha encontrado su mascota
            if (iAPet != null && iAPet.idPet == idOwner && iAPet.following != IAPet.FOLLOWING.MASTER)
            {
                iAPet.following = IAPet.FOLLOWING.MASTER;
                iAPet.target = transform;
                //Trascender y guardar el owner como entregado
                StartCoroutine(Trascender(iAPet));
                // The id is stored on contact, before the pair fades; the gallery reads this list.
                GameManager.sGameManager.ownerHappy.Add(idOwner);

                audioSource.clip = parejaEncontrada;
            }
        }
    }

    IEnumerator Trascender(IAPet iPetAI)
    {
        StopCoroutine(waiting);
        // Waits until IAPet.Update stops the agent within 2.5 units of this owner.
        yield return new WaitUntil(() => iPetAI.GetComponent<NavMeshAgent>().isStopped == true);
        audioSource.Play();
        ending = true;
        StartCoroutine(iPetAI.Ending());
        anim.SetBool("Found", true);
        yield return new WaitForSeconds(2f);
        floating.DOKill();
        model.DOLocalMoveY(5, 5f);
        model.GetComponent<SpriteRenderer>().DOFade(0, 4.5f);
        yield return new WaitForSeconds(6f);
        // The next owner is requested before this one is destroyed, about 8 seconds after the pet
        // stops.
        GameManager.sGameManager.GenerateNext();
        Destroy(gameObject);
    }

    public IEnumerator Waiting()
    {
        bool izquierda = false;
        while(!ending)
        {
            // Integer Random.Range excludes its maximum, so the wait is 3, 4 or 5 seconds.
            yield return new WaitForSeconds(Random.Range(3, 6));
            if(izquierda)
            {
                model.DOLocalRotate(Vector3.up * 0, 0.2f);
                izquierda = false;
            }
            else
            {
                model.DOLocalRotate(Vector3.up * 180, 0.2f);
                izquierda = true;
            }
        }
    }

    
}
