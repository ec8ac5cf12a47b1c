/*
 * On start, blanks every gallery image to a black slot with no sprite. It then reveals the sprite
 * at each index listed in GameManager's ownerHappy list, which Owner fills when a pet reaches its
 * owner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IlustracionManager : MonoBehaviour
{
    public List<Image> ilustrations;
    public List<Sprite> ilustracionesSprite;

    void Start()
    {
        AppearIlustration();
    }

    void AppearIlustration()
    {
        foreach (Image i in ilustrations)
        {
            i.sprite = null;
            i.color = Color.black;
        }

        
        if (GameManager.sGameManager.ownerHappy.Count>0)
        {
            foreach (int i in GameManager.sGameManager.ownerHappy)
            {
                // Owner ids are used directly as indexes into both lists, so each id must be below
                // both counts.
                ilustrations[i].sprite = ilustracionesSprite[i];
                ilustrations[i].color = Color.white;
            }
        }
    }
}
