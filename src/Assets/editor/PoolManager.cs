/*
 * Recycles GameObjects by keeping one container per prefab name under a shared root. GetInstance
 * searches that container for an inactive child, reactivates it, and moves it only when a position
 * or rotation is given. If no inactive child exists, it instantiates a new copy inside the
 * container. An instance becomes reusable as soon as it is set inactive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio
{
    public class PoolManager : MonoBehaviour
    {
        private static Dictionary<string , Transform> pools = new Dictionary<string , Transform>();

        private static Transform _poolsContainer;
        /// <summary>
        /// Unity's null check also catches a destroyed root, so a new "POOLS" object is created on
        /// the next access.
        /// </summary>
        private static Transform poolsContainer { get { return _poolsContainer ? _poolsContainer : _poolsContainer = new GameObject("POOLS").transform; } set => _poolsContainer = value; }

        /// <summary>
        /// retourne une instance de prefab en fonction du nom de prefab
        /// </summary>
        public static Transform GetInstance( GameObject prefab ,
            Vector3? position = null ,
            Quaternion? rotation = null ) {
            // Pools are keyed by name, so prefabs sharing a name share one pool.
            foreach (Transform child in GetPool(prefab.name)) {
                if (!child.gameObject.activeSelf) {
                    child.position = position??child.position;
                    child.rotation = rotation??child.rotation;
                    child.gameObject.SetActive(true);
                    return child;
                }
            }

            // Parenting the new copy into the pool lets later calls find and reuse it.
            return Instantiate(prefab,
                position??Vector3.zero,rotation??Quaternion.identity,
                GetPool(prefab.name)).transform;
        }

        /// <summary>
        /// crée ou retourne le conteneur en fonction du nom de prefab
        /// </summary>
        public static Transform GetPool( string poolName ) {
            // The second test recreates a container whose Transform was destroyed while its
            // dictionary entry remained.
            if (!pools.ContainsKey(poolName) || !pools[ poolName ]) {
                GameObject container = new GameObject(poolName);
                container.transform.parent = poolsContainer;
                container.transform.localPosition = Vector3.zero;
                container.transform.localRotation = Quaternion.identity;
                pools[ poolName ] = container.transform;
            }

            return pools[ poolName ];
        }

        private void Awake() {
            // Containers already created stay under the previous root.
            _poolsContainer = transform;
        }
    }
}
