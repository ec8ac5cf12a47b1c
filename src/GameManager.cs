/*
 * Publishes itself through the static field on Awake. GenerateNext activates the first inactive
 * pair in list order, so repeated calls reveal the pairs one by one and do nothing once all are
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager sGameManager;
    public List<int> ownerHappy = new List<int>();
    // Shown one at a time, in order.
    public List<GameObject> pairs;

    void Awake()
    {
        sGameManager = this;
    }

    public void GenerateNext()
    {
        foreach (GameObject pair in pairs)
        {
            if (!pair.activeSelf)
            {
                pair.SetActive(true);
                return;
            }
        }
    }
}
