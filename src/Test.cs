/*
 * Fills randomIndexes with size random values at start and refills it each time the A key is
 * released.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Test : MonoBehaviour
{
    public int size = 0;

    public List<int> randomIndexes = new List<int> { };

    void Start ()
    {
        // The int overload of Random.Range excludes its upper bound, so each value is 0 or 1.
        randomIndexes = Enumerable.Range (0, size).Select (r => Random.Range (0, 2)).ToList ();
    }


    void Update ()
    {
        if (Input.GetKeyUp (KeyCode.A)) {
            randomIndexes = Enumerable.Range (0, size).Select (r => Random.Range (0, 2)).ToList ();
        }
    }
}
