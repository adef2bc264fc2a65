/*
 * Fills a GridLayoutGroup one item per frame. Display stops any running fill and snapshots the
 * providers, and the coroutine clears old items and creates maxCount empty RectTransform cells to
 * reserve layout space. It then places each provider's item ahead of the remaining dummies and
 * destroys one dummy per item. Items and dummies are both tracked so Clear can remove them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Achievement
{
    [RequireComponent(typeof(GridLayoutGroup))]
    public class GridView : MonoBehaviour
    {
        Coroutine currentDisplayRoutine;
        
        readonly Dictionary<int, GameObject> dummies = new Dictionary<int, GameObject>();
        readonly List<Transform> generatedItems = new List<Transform>();

        public void Display(IEnumerable<Func<Transform>> itemProviders, int maxCount)
        {
            if(currentDisplayRoutine != null)
            {
                StopCoroutine(currentDisplayRoutine);
                currentDisplayRoutine = null;
            }

            // ToArray evaluates a lazy source, such as a LINQ Select, once here, before the
            // coroutine starts.
            currentDisplayRoutine = StartCoroutine(DisplayCore(itemProviders.ToArray(), maxCount));
        }

        IEnumerator DisplayCore(IEnumerable<Func<Transform>> itemProviders, int maxCount)
        {
            Clear();
            GenerateDummies(maxCount);

            int i = 0;
            foreach(var provider in itemProviders)
            {
                var item = provider();
                item.transform.SetParent(transform, false);
                // The index equals the count of items already placed, so real items stay ahead of
                // the dummies; e.g. the third item gets index 2.
                item.transform.SetSiblingIndex(generatedItems.Count);
                generatedItems.Add(item);

                // Assumes maxCount is at least the number of providers, since dummy i must exist.
                var dummy = dummies[i];
                dummies.Remove(i);
                Destroy(dummy);

                ++i;
                // One item per frame spreads creation cost over several frames.
                yield return null;
            }
        }

        public void Clear()
        {
            foreach (var item in generatedItems)
            {
                Destroy(item.gameObject);
            }
            generatedItems.Clear();
            ClearDummies();
        }

        void ClearDummies()
        {
            foreach(var item in dummies)
            {
                Destroy(item.Value);
            }
            dummies.Clear();
        }

        void GenerateDummies(int count)
        {
            // Clears first so it also works when called on its own.
            ClearDummies();
            foreach (var i in Enumerable.Range(0, count))
            {
                var dummy = new GameObject("DummyCell_" + i);
                dummy.transform.SetParent(transform, false);
                dummy.AddComponent<RectTransform>();
                dummies.Add(i, dummy);
            }
        }
    }
}
