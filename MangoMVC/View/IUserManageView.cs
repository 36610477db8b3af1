/*
 * View contract whose updateUsers method matches the model's handler signature.
 */
namespace MangoMVC.View
{
    using MangoMVC.Model;
    public interface IUserManageView : IMangoView
    {
        void updateUsers(IMangoModel sender, ModelEventArgs e);
    }
}
