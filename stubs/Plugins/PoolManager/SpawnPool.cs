// Stand-in for PoolManager (PathologicalGames SpawnPool): pools real clones of its prefabs and tells them when they are despawned.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The prefabs this pool spawns, by name.</summary>
        public List<GameObject> prefabs = new List<GameObject>();
        [System.NonSerialized] readonly List<Transform> spawned = new List<Transform>();
        [System.NonSerialized] readonly Dictionary<string, Stack<Transform>> idle = new Dictionary<string, Stack<Transform>>();

        public Transform Spawn(string prefabName)
        {
            Transform instance;
            if (idle.TryGetValue(prefabName, out var stack) && stack.Count > 0)
            {
                instance = stack.Pop();
                instance.gameObject.SetActive(true);
            }
            else
            {
                var prefab = prefabs.FirstOrDefault(p => p.name == prefabName) ?? throw new KeyNotFoundException("no prefab " + prefabName + " in pool " + name);
                instance = Instantiate(prefab, transform).transform;
                instance.name = prefabName;
            }
            // No OnSpawned message goes to the instance here, though PoolManager sends one on each
            // spawn, to match the OnDespawned sent on despawn.
            spawned.Add(instance);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance)) return;
            instance.BroadcastMessage("OnDespawned");
            instance.gameObject.SetActive(false);
            if (!idle.TryGetValue(instance.name, out var stack)) idle[instance.name] = stack = new Stack<Transform>();
            stack.Push(instance);
        }

        public void DespawnAll()
        {
            foreach (var t in spawned.ToArray()) if (t) Despawn(t);
        }
    }
}
