/*
 * Routes each static connector call through one replaceable instance. Assigning a subclass to
 * Instance swaps out the active object, the connections and the broker registration, each through
 * a virtual method.
 */
namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class StaticMethodAbstraction
    {
        public static StaticMethodAbstraction Instance { get; set; } = new StaticMethodAbstraction();

        public virtual IFace.AO.IActiveObject CreateActiveObject()
        {
            return Ixvera.IFace.AO.ActiveObjectFactory.CreateActiveObject();
        }

        public virtual IFace.Flogi.IFlog ConnectFlogi()
        {
            return IFace.Flogi.FlogConnector.Connect();
        }

        public virtual IFace.Dmmi.ITrayServer ConnectDmmiTrayServer()
        {
            var dmmiConnection = IFace.Dmmi.DmmiConnector.Connect();
            // The tray server is requested as "EngineEvent", the same name DmmiTrayClient
            // subscribes with.
            return dmmiConnection.GetTrayServer("EngineEvent");
        }

        public virtual IFace.Ceiadapterimainnode.ICeiadapterimainnode ConnectCeiadaptermainnode()
        {
            return Ixvera.IFace.Ceiadapterimainnode.CeiadapterimainnodeConnector.Connect();
        }

        public virtual void Register_DmmiPlugin(Ixvera.IFace.Dmmiengineevent.IEngineEventBroker server)
        {
            Ixvera.IFace.Dmmiengineevent.EngineEventBrokerConnector.RegisterServer(server);
        }

        public virtual void Unregister_DmmiPlugin()
        {
            Ixvera.IFace.Dmmiengineevent.EngineEventBrokerConnector.UnregisterServer();
        }
    }
}
