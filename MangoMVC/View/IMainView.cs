/*
 * Main view contract: its update methods match ModelHandler<IMangoModel>, so they can be passed to
 * the model's attach methods, and its result notifications take a success flag.
 */
using MangoMVC.Model;

namespace MangoMVC.View
{
    public interface IMainView : IMangoView
    {
        void updateDevices(IMangoModel sender, ModelEventArgs e);
        void updateGroups(IMangoModel sender, ModelEventArgs e);
        void updateSessions(IMangoModel sender, ModelEventArgs e);
        void updateDevIpList (IMangoModel sender, ModelEventArgs e);

        // 명령 결과 응답 동작 관련 method
        void settingResultNotify(bool result);
        void rebootResultNotify(bool result);
        void sessionResultNotify(bool result);
    }

}
