/*
 * Pairs a control name with a unique column name. Clone returns a new Source with both strings,
 * typed as object, so callers cast the result.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public class Source
    {
        #region Implementation

        #region Public Properties

        public string ControlName { get; set; }
        public string UniqueColumnName { get; set; }

        #endregion

        #region Public Methods

        public object Clone()
        {
            return new Source
            {
                UniqueColumnName = UniqueColumnName,
                ControlName = ControlName
            };
        }

        #endregion

        #endregion
    }
}
