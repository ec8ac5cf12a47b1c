/*
 * Lets the player pick up and carry one item tagged "Item". Trigger callbacks record the nearby
 * item and fade a hint panel, and the take button toggles between parenting the item to a hold
 * point and releasing it. Carrying state is copied into the movement component.
 */
using UnityEngine;
using DG.Tweening;

public class TakeItem : MonoBehaviour
{

    public Transform posItem;
    public bool canTakeItem;
    public Transform itemTransform;
    MovementCharacter movement;

    public CanvasGroup info;

    /// <summary>
    /// True while carrying, which stops the trigger callbacks from replacing or clearing the held
    /// item.
    /// </summary>
    public bool withItem;

    public AudioClip pick, drop;
    AudioSource source;

    private void Start()
    {
        source = GetComponent<AudioSource>();
        movement = GetComponent<MovementCharacter>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Item") && itemTransform == null && !withItem)
        {
            canTakeItem = true;
            itemTransform = other.transform;
            info.DOFade(1, .5f);
        }
    }

    /// <summary>
    /// Skipped while carrying, so canTakeItem stays true and the same button can still drop the
    /// item after leaving its trigger.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Item") && !withItem)
        {
            canTakeItem = false;
            itemTransform = null;
            info.DOFade(0, .5f);
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("TakeItem") && canTakeItem)
        {
            if (withItem)
            {
                DropItem();
            }
            else
            {
                if (!withItem)
                {
                    TakeItemFunction();
                }
            }
        }

    }

    void TakeItemFunction()
    {
        source.clip = pick;
        source.Play();
        itemTransform.SetParent(posItem);
        itemTransform.localPosition = Vector3.zero;
        movement.haveItem = true;
        withItem = true;
        info.DOFade(0.25f, .5f);
    }

    void DropItem()
    {
        source.clip = drop;
        source.Play();
        itemTransform.SetParent(null);
        // The dropped item keeps its x and z but is set to height 1.5.
        itemTransform.position = new Vector3(itemTransform.position.x, 1.5f, itemTransform.position.z);
        movement.haveItem = false;
        withItem = false;
        info.DOFade(1f, .5f);
    }
}
