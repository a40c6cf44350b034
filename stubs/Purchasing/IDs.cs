// Stand-in for UnityEngine.Purchasing.IDs: a product's id in each store.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        /// <summary>
        /// One store per call; Unity's Add takes several.
        /// </summary>
        public void Add(string id, string store)
        {
            byStore[store] = id;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return byStore.GetEnumerator();
        }
    }
}
