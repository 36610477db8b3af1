/*
 * Contract for wiring a controller to a main view and a model.
 */
using MangoMVC.Model;
using MangoMVC.View;

namespace MangoMVC.Controller
{
    public interface IMangoController
    {
        void setView(IMainView view);
        void setModel(IMangoModel model);
    }
}
