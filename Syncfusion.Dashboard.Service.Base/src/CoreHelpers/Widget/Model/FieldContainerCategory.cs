namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.Model
{
    /// <summary>
    /// The field containers (wells) of a widget; the name matches FieldContainer.Name, and the map's
    /// containers are also read by position (Column first, then Row).
    /// </summary>
    public enum FieldContainerCategory
    {
        Column,
        Row,
        Value,
        StartValue,
        EndValue,
        ActualValue,
        TargetValue,
        Series0Column
    }
}
