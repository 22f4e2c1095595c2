namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Referenz Position
    /// </summary>
    public class ReferenzPosition : Position
    {
        /// <summary>
        /// AuswertungId and PositionId name the referenced evaluation and position.
        /// </summary>
        public string AuswertungId { get; set; }
        public string PositionId { get; set; }
    }
}
