/*
 * Reuses PartLinkItems unchanged, handing its base constructor the breaker list and the string
 * "Breaker Parts".
 */
namespace QuantumPartsDesigner
{
    /// <summary>
    /// Edits DataTransfer.BreakerParts.
    /// </summary>
    public class BreakerParts : PartLinkItems
    {
        public BreakerParts()
            : base(DataTransfer.BreakerParts, "Breaker Parts")
        {
        }
    }
}
