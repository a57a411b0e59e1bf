using solrilin.locators.common.hardware;

namespace solrilin.locators.data
{
    /// <summary>
    /// Pairs a tag's pseudo id with its device id. Both are null until set.
    /// </summary>
    internal class AuroraTag
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the pseudoId of the tag.
        /// </summary>
        public string PseudoId { get; set; }

        /// <summary>
        /// Gets or sets the tag's device id.
        /// </summary>
        public string TagId { get; set; }

        #endregion

        /// <summary>
        /// Constructor. 
        /// </summary>
        public AuroraTag()
        {
        }
    }
}
