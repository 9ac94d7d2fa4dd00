/*
 * Keeps one lazily created scene object holding due times and actions. InvokeAfter adds to it, and
 * Update runs and removes each action whose Time.time has come.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaZo
{
    /// <summary>
    /// Runs actions after a delay, from a scene object of its own.
    /// </summary>
    public class CyveBexBehaviour : MonoBehaviour
    {
        private static CyveBexBehaviour _instance;
        private readonly List<KeyValuePair<float, Action>> _pending = new List<KeyValuePair<float, Action>>();

        public static void InvokeAfter(Action action, float seconds)
        {
            if (_instance == null)
                _instance = new GameObject("CyveBexBehaviour").AddComponent<CyveBexBehaviour>();
            _instance._pending.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        }

        private void Update()
        {
            // Iterating a copy lets an action call InvokeAfter during the loop; such additions
            // wait for a later Update.
            foreach (var item in _pending.ToArray())
            {
                if (item.Key > Time.time)
                    continue;
                _pending.Remove(item);
                item.Value();
            }
        }
    }
}
