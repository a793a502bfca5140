// Stand-in for Unity's UnityEngine.Purchasing.Product (billing): plain data that the caller fills; nothing is bought here.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; set; }
        public ProductMetadata metadata { get; set; }
    }

    public class ProductDefinition
    {
        public string storeSpecificId { get; set; }
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode { get; set; }
        public decimal localizedPrice { get; set; }
    }
}
