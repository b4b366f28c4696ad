/*
 * Property bag for a component type; no code here enforces unique Type values or ordering.
 */
using System;

namespace QuantumPartsDesigner
{
    class ComponentType
    {
        public int Type { get; set; }
        public string Description { get; set; }
        public int DisplayOrder { get; set; }
        public bool IxviroSales { get; set; }
        public bool HasBreakers { get; set; }
    }
}
