/*
 * View contract for refreshing session data from model change events.
 */
namespace MangoMVC.View
{
    using MangoMVC.Model;
    public interface IStatusView : IMangoView
    {
        void updateSessions(IMangoModel sender, ModelEventArgs e);
    }
}
