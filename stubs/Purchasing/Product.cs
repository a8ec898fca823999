// Stand-in for Unity IAP: UnityEngine.Purchasing.Product.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }

        public Product(ProductDefinition definition) { this.definition = definition; }

        public override string ToString() { return definition.id; }
    }
}
