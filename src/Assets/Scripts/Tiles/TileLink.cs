/*
 * Each tile draws link sprites to its up and right neighbours and keeps the TileLink of its left
 * and down neighbours. The link on those two sides is therefore the neighbour's own right or up
 * sprite. When the tile's highlight event fires, the links below and to the left fade to green or
 * white. Links are built one frame after start, once neighbour lookups can run. The generic
 * Singleton base finds or creates one component of its type on first access, destroys later
 * duplicates in Awake, and clears itself in OnDestroy.
 */
using UnityEngine;
namespace SylaLio
{
    [RequireComponent(typeof(Tile))]
    public class TileLink : MonoBehaviour
    {
        private Tile tile;
        /// <summary>
        /// Sprites this tile owns: the links toward its up and right neighbours, or null where no
        /// neighbour exists.
        /// </summary>
        private SpriteRenderer uplink,
            rightLink;
        /// <summary>
        /// Neighbour components, not sprites; the link on the left or down side is their rightLink
        /// or uplink.
        /// </summary>
        private TileLink leftLink,
            downLink;

        protected void Awake()
        {
            tile = GetComponent<Tile>();
            tile.OnHighlight.AddListener(OnHighlight);
        }

        /// <summary>
        /// On true, a side turns green only if TryGetTileDir with its extra true argument finds a
        /// tile that way; otherwise, and always on false, it turns white. Up and right links are
        /// not recoloured here.
        /// </summary>
        void OnHighlight(bool b)
        {
            ColorLink(
                b && tile.TryGetTileDir(Way.down.Angle(), out _, true) ? Color.green : Color.white,
                Way.down
            );
            ColorLink(
                b && tile.TryGetTileDir(Way.left.Angle(), out _, true) ? Color.green : Color.white,
                Way.left
            );
        }

        protected System.Collections.IEnumerator Start()
        {
            // As a coroutine, Start resumes here a frame later, so neighbour lookups run after
            // every object's Awake and first Start.
            yield return null;
            CreateLink(Way.up, out uplink);
            CreateLink(Way.right, out rightLink);
            // Only the neighbour component is stored; its rightLink is read later in GetLinkFor,
            // so it does not matter whether the neighbour has built its sprites yet.
            ConnectLink(Way.left, out leftLink);
            ConnectLink(Way.down, out downLink);
        }

        protected bool CreateLink(Way way, out SpriteRenderer sr)
        {
            if (tile.TryGetTileDir(way.Angle(), out Tile n))
            {
                // The link sits at the midpoint between the two tiles and is parented to this
                // tile.
                GameObject link = Instantiate(
                    Singleton<TileManager>.Instance.linkSpritePrefab.gameObject,
                    (tile.position + n.position) / 2,
                    transform.rotation,
                    transform
                );
                // Only up and right are passed in; the up link is turned 90 degrees and the right
                // link keeps the prefab's orientation.
                link.transform.localRotation = Quaternion.Euler(0, 0, way == Way.up ? 90 : 0);

                // Divides the prefab's x scale by the tile's, e.g. 1 under a tile scaled 2 gives
                // 0.5.
                Vector3 scl = link.transform.localScale;
                scl.x /= transform.localScale.x;
                link.transform.localScale = scl;
                sr = link.GetComponent<SpriteRenderer>();
                return true;
            }
            sr = null;
            return false;
        }
        protected bool ConnectLink(Way way, out TileLink tl)
        {
            if (tile.TryGetTileDir(way.Angle(), out Tile n))
            {
                // Null if the neighbour has no TileLink; callers test it with Unity's null check.
                tl = n.GetComponent<TileLink>();
                return true;
            }
            tl = null;
            return false;
        }

        SpriteRenderer GetLinkFor(Way way)
        {
            switch (way)
            {
                case (Way.up):
                    return uplink;
                case (Way.right):
                    return rightLink;
                case (Way.left):
                    // The shared link on the left side belongs to the left neighbour; null if
                    // there is none.
                    return leftLink ? leftLink.rightLink : null;
                case (Way.down):
                    return downLink ? downLink.uplink : null;
            }
            return null;
        }

        protected bool ColorLink(Color c, Way way)
        {
            SpriteRenderer link = GetLinkFor(way);
            // Unity's bool conversion is false for a null or destroyed renderer, so sides without
            // a neighbour are skipped.
            if (link)
            {
                FadeLink.FadeTo(link, c, .1f);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// T must be the deriving class itself, so the static fields exist separately for each
    /// singleton type.
    /// </summary>
    public class Singleton<T> : MonoBehaviour
        where T : Singleton<T>
    {
        /// <summary>
        /// Limits FindObjectsOfType to one search until the instance is destroyed.
        /// </summary>
        static bool searchForInstance = true;
        static T instance;
        public static T Instance
        {
            get
            {
                if (!IsInitialized && searchForInstance)
                {
                    searchForInstance = false;
                    var managers = FindObjectsOfType<T>();
                    // With none found, a new GameObject named after the type is created. With two
                    // or more, none is chosen here and a component's Awake sets the instance.
                    if (managers.Length == 0)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        instance = go.AddComponent<T>();
                        // AddComponent has already run Awake, which saw this flag as false and
                        // registered the instance, so the persistence call is made here.
                        instance.dontDestroyOnLoad = true;
                        DontDestroyOnLoad(go);
                    }
                    else if (managers.Length == 1)
                    {
                        instance = managers[0];
                    }
                }
                return instance;
            }
        }
        public static void AssertIsInitialized() { }
        public static bool IsInitialized => instance != null;
        public bool dontDestroyOnLoad = false;

        protected virtual void Awake()
        {
            // A duplicate loses only its component, not its GameObject; DestroyImmediate is used
            // in the editor.
            if (IsInitialized && instance != this)
            {
                Debug.LogErrorFormat(
                    "Trying to instantiate a second instance of singleton class {0}. Additional Instance was destroyed onto " + name,
                    GetType().Name,
                    gameObject
                );
                if (Application.isEditor)
                    DestroyImmediate(this);
                else
                    Destroy(this);
            }
            else if (!IsInitialized)
            {
                instance = (T)this;
                searchForInstance = false;
                // DontDestroyOnLoad applies only to root objects, hence the parent check.
                if (dontDestroyOnLoad && transform.parent == null)
                    DontDestroyOnLoad(gameObject);
            }
        }
        protected virtual void OnDestroy()
        {
            // Only the registered instance clears the slot, and the next access searches again.
            if (instance == this)
            {
                instance = null;
                searchForInstance = true;
            }
        }
    }
}
