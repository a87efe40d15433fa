using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tag lookups by the Tags enum and an in-place list shuffle.
/// </summary>
public static class Helpers
{
    public static GameObject FindGameObjectWithTag(Tags tag)
    {
        return GameObject.FindGameObjectWithTag(tag.ToString());
    }

    public static GameObject[] FindGameObjectsWithTag(Tags tag)
    {
        return GameObject.FindGameObjectsWithTag(tag.ToString());
    }

    public static Transform FindChildWithTag(Transform parent, Tags tag)
    {
        return FindChildWithTag(parent, tag.ToString());
    }

    /// <summary>
    /// Searches the whole hierarchy below parent, depth first, inactive children too; null when
    /// no descendant has the tag.
    /// </summary>
    public static Transform FindChildWithTag(Transform parent, string tag)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.tag == tag)
                return child;
            Transform found = FindChildWithTag(child, tag);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Fisher-Yates shuffle in place with UnityEngine.Random.
    /// </summary>
    public static void reshuffle<T>(IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
