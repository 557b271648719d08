/*
 * Two-step service contract that exposes separate Initialize and Start calls.
 */
namespace Syncfusion.Dashboard.Core.Runtime.Service
{
    public interface IDashboardService
    {
        void Initialize();
        void Start();
    }
}
