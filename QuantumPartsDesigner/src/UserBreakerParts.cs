/*
 * Hands DataTransfer.UserBreakerParts and the title "User Breaker Parts" to PartLinkItems and adds
 * nothing else.
 */
namespace QuantumPartsDesigner
{
    /// <summary>
    /// Edits DataTransfer.UserBreakerParts.
    /// </summary>
    public class UserBreakerParts : PartLinkItems
    {
        public UserBreakerParts()
            : base(DataTransfer.UserBreakerParts, "User Breaker Parts")
        {
        }
    }
}
