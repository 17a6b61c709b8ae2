/*
 * Acts as the event broker that other components subscribe to. Register publishes it, and
 * Subscribe queues each subscriber into State. ActiveObject and State must be assigned before
 * Subscribe runs.
 */
using Ixvera.IFace.Dmmiengineevent;

namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class Server : IEngineEventBroker
    {
        internal IFace.AO.IActiveObject ActiveObject;
        internal State State;

        public void Register()
        {
            StaticMethodAbstraction.Instance.Register_DmmiPlugin(this);
        }

        public void Unregister()
        {
            StaticMethodAbstraction.Instance.Unregister_DmmiPlugin();
        }

        /// <summary>
        /// clientName is not stored. A client that subscribes twice is added twice and receives
        /// each event twice.
        /// </summary>
        public void Subscribe(string clientName, Ixvera.IFace.Dmmiengineevent.IEngineEventClient client)
        {
            ActiveObject.Schedule(() => State.AddClient(client));
        }
    }
}
