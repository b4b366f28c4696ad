/*
 * Pairs a Type number with a Partcode; nothing here checks that either value exists.
 */
using System;

namespace QuantumPartsDesigner
{
    class PartTypeLink
    {
        public int Type { get; set; }
        public string Partcode { get; set; }
    }
}
