// Stand-in for UnityEngine.Purchasing.ProductCollection: the store's products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        /// <summary>
        /// Private here, while Unity IAP's ProductCollection exposes its products as a public all
        /// array and a set; only WithID reads this list.
        /// </summary>
        readonly List<Product> all = new List<Product>();

        internal ProductCollection(List<ProductDefinition> definitions)
        {
            foreach (ProductDefinition d in definitions)
            {
                all.Add(new Product(d));
            }
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }
}
