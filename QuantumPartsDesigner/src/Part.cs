/*
 * A plain data record for one part: its codes, description, key and decimal price.
 */
namespace QuantumPartsDesigner
{
    class Part
    {
        public string Partcode { get; set; }
        public string Descript { get; set; }
        public string Prodcode { get; set; }
        public string Cadkey { get; set; }
        public decimal Price { get; set; }
    }
}
