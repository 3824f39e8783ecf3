using UnityEngine;

namespace PathologicalGames_FH
{
    /// <summary>
    /// Globally accessible static object for <see cref="PoolManager"/> accounting.
    /// </summary>
    /// <seealso cref="SpawnPoolsDict"/>
    public static class PoolManager
    {
        /// <summary>
        /// All <see cref="SpawnPool"/>(s) in the runtime game scene.
        /// </summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>
    /// Helper methods on <see cref="GameObject"/>.
    /// </summary>
    public static class PoolManagerUtils
    {
        /// <summary>
        /// Shows or hides the object itself; it may still stay hidden if a parent is inactive.
        /// </summary>
        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        /// <summary>
        /// True only when the object and every parent are active, unlike activeSelf.
        /// </summary>
        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}
