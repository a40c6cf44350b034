// Stand-in for UnityEngine.Purchasing.ProductDefinition.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        /// <summary>
        /// Internal and id-only, unlike Unity IAP, whose public constructors also take a
        /// ProductType.
        /// </summary>
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }
}
