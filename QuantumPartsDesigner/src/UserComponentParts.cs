/*
 * Hands DataTransfer.UserComponentParts and the title "User Component Parts" to PartLinkItems and
 * adds nothing else.
 */
namespace QuantumPartsDesigner
{
    /// <summary>
    /// Edits DataTransfer.UserComponentParts.
    /// </summary>
    public class UserComponentParts : PartLinkItems
    {
        public UserComponentParts()
            : base(DataTransfer.UserComponentParts, "User Component Parts")
        {
        }
    }
}
