/*
 * Base view contract with setters for the controller and the model.
 */
using MangoMVC.Controller;
using MangoMVC.Model;

namespace MangoMVC.View
{
    public interface IMangoView
    {
        void setController (IMangoController cont);
        void setModel (IMangoModel model);

    }

}
