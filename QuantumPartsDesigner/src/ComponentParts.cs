/*
 * Reuses PartLinkItems unchanged, handing its base constructor the component list and the string
 * "Component Parts".
 */
namespace QuantumPartsDesigner
{
    /// <summary>
    /// Edits DataTransfer.ComponentParts.
    /// </summary>
    public class ComponentParts : PartLinkItems
    {
        public ComponentParts()
            : base(DataTransfer.ComponentParts, "Component Parts")
        {
        }
    }
}
