/*
 * Model contract: five change events share one handler type, and each event has an attach method
 * that takes a handler of that type; ISerializable separately describes data exposed as bytes.
 */
namespace MangoMVC.Model
{
    public interface ISerializable
    {
        byte[] GetBytes();
        /// <summary>
        /// Returns a size as a separate count, alongside the bytes from GetBytes.
        /// </summary>
        int    GetSize();
    }

    // delegates used by event-handling code inside implementing class
    public delegate void ModelHandler<TModel>(TModel sender, ModelEventArgs e);

    public interface IMangoModel
    {
        event ModelHandler<IMangoModel> deviceChanged;
        event ModelHandler<IMangoModel> groupsChanged;
        event ModelHandler<IMangoModel> sessionsChanged;
        event ModelHandler<IMangoModel> usersChanged;
        event ModelHandler<IMangoModel> devIpListChanged;

        /// <summary>
        /// Any method with the (IMangoModel, ModelEventArgs) signature fits these parameters,
        /// including the view update methods.
        /// </summary>
        void attachDeviceHandler (ModelHandler<IMangoModel> handler);
        void attachGroupsHandler (ModelHandler<IMangoModel> handler);
        void attachSessionHandler(ModelHandler<IMangoModel> handler);
        void attachUserHandler(ModelHandler<IMangoModel> handler);
        void attachDevIpListHandler(ModelHandler<IMangoModel> handler);
    }
}
