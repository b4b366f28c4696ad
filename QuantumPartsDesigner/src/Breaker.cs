/*
 * Holds one breaker's part data as public get/set properties, with no validation, defaults or
 * computed values.
 */
namespace QuantumPartsDesigner
{
    class Breaker
    {
        public string Partcode { get; set; }
        public string Cadkey { get; set; }
        public string Rating { get; set; }
        public string NoPoles { get; set; }
        public string FrameSize { get; set; }
        /// <summary>
        /// Only BreakCap is an int; Rating, NoPoles and FrameSize are strings, so none of them get
        /// numeric checks.
        /// </summary>
        public int BreakCap { get; set; }
        public string Descript { get; set; }
        public string Prodcode { get; set; }
        public decimal Price { get; set; }
    }
}
