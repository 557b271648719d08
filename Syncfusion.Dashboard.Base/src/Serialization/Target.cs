/*
 * Pairs a caption with a unique column name. Clone returns a new Target with both values, typed as
 * object, so callers need to cast the result back.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public class Target
    {
        #region Implementation

        #region Public Properties

        public string Caption { get; set; }
        public string UniqueColumnName { get; set; }

        #endregion

        #region Public Methods

        public object Clone()
        {
            return new Target
                        {
                            Caption = Caption,
                            UniqueColumnName = UniqueColumnName
                        };
        }
        #endregion

        #endregion
    }
}
