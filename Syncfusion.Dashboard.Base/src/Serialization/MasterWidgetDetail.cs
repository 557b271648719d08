/*
 * Names a target control together with its binding details. Clone returns a new detail with its
 * own list that holds the same BindingDetail objects.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class MasterWidgetDetail : ICloneable
    {
        private List<BindingDetail> bindingDetails = new List<BindingDetail>();
        public List<BindingDetail> BindingDetails
        {
            get
            {
                return bindingDetails;
            }

            set
            {
                bindingDetails = value;
            }
        }
        public string TargetControlName { get; set; }

        #region ICloneable Members

        public object Clone()
        {
            var i = new MasterWidgetDetail
                        {
                            TargetControlName = TargetControlName
                    }
                ;
            // The BindingDetail references themselves are copied, so editing one entry through the
            // copy also changes the original. Only adding or removing entries is independent.
            i.BindingDetails.AddRange(BindingDetails);
            return i;
        }

        #endregion
    }
}
