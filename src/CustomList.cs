using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// just using a list to have a traverse sensation when we need a method to return us
/// a list until we reach its capacity, then starts again from the beginning of the list
/// also, we can add randomize to generated persitent random lists
/// </summary>
/// <typeparam name="T"></typeparam>
[Serializable]
public class CustomList<T> where T:MonoBehaviour
{
    #region public
    public int Count => container.Count;
    public List<T> container = new List<T>();
    public void Add(T item)
    {
        container.Add(item);
    }
    public List<T> GetList()
    {
        return container;
    }
    /// <summary>
    /// Fisher–Yates shuffle; the current index is left unchanged.
    /// </summary>
    public void Randomize()
    {
        System.Random rand = new System.Random();
        int n = container.Count;
        while (n > 1)
        {
            n--;
            int randomIndex = rand.Next(n + 1);
            T temp = container[randomIndex];
            container[randomIndex] = container[n];
            container[n] = temp;
        }
    }
    /// <summary>
    /// Turns the item on and then wraps around; an empty list throws an error.
    /// </summary>
    public T GetNext()
    {
        T newItem = container[index];
        newItem.gameObject.SetActive(true);
        index++;
        if (index >= container.Count)
            index = 0;
        return newItem;
    }
    #endregion

    #region private
    int index;
    #endregion
    public CustomList()
    {
        container = new List<T>();
    }
    public CustomList(T[] items)
    {
        container = new List<T>(items);
    }
}
