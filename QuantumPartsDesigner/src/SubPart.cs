/*
 * A plain data record for one part within a group, holding the group and part codes, the quantity
 * used and the price.
 */
namespace QuantumPartsDesigner
{
    class SubPart
    {
        public string Groupcode { get; set; }
        public string Partcode { get; set; }
        public string Descript { get; set; }
        public string Prodcode { get; set; }
        public string Cadkey { get; set; }
        public int Qtyused { get; set; }
        public decimal Price { get; set; }
    }
}
