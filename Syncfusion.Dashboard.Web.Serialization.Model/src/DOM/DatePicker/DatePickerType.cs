/*
 * Three date picker modes numbered 0 to 2; Single is 0 and so the default value.
 */
using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.DatePicker
{
    public enum DatePickerType
    {
        Single,
        Range,
        DateTimePicker
    }
}
