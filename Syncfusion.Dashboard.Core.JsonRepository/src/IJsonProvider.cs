namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json provider className
    /// </summary>
    public interface IJsonProvider
    {
        /// <summary>
        /// Convert Model to Json
        /// </summary>
        T ToJson<T, U>(U model) where T : class;
        /// <summary>
        /// Convert Json to Model
        /// </summary>
        T ToModel<T, U>(U json, DashboardContainer dashboard) where T : class;
    }
}
