/*
 * Records a range selected on a column as start and end strings. Clone copies all three values
 * into a new instance, sharing the immutable strings.
 */
using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class SelectedRangeValue : ICloneable
    {
        #region Implementation

        #region Public Properties

        public string Column { get; set; }
        public string End { get; set; }
        public string Start { get; set; }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new SelectedRangeValue
                                {
                                    Column = Column, 
                                    End = End, 
                                    Start = Start
                                };
        }

        #endregion

        #endregion
    }
}
