// Stand-in for Unity IAP: UnityEngine.Purchasing.ProductDefinition.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductDefinition(string id, ProductType type)
        {
            this.id = storeSpecificId = id;
        }
    }
}
