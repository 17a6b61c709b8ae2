/*
 * Hosts the module lifecycle. Init builds the object graph on the caller's thread. Each later step
 * runs on the single active object and returns a task that completes or faults with that step. The
 * clients and Server all share that active object and queue their State calls to it. Connect wires
 * logging, then tray, then engine, and Disconnect releases them in the reverse order.
 */
using System.Threading.Tasks;

namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class Pri2Module : Ixvera.IFace.Pri2.ForwardingModule<Module>
    {
    }

    public class Module : Ixvera.IFace.Pri2.ModuleRequest
    {
        private State _state;
        private FlogiClient _flogiClient;
        private EngineClient _engineClient;
        private DmmiTrayClient _dmmiTrayClient;
        private Server mServer;

        /// <summary>
        /// Order matters here: State needs the FlogiClient, and both the tray and engine clients
        /// need State, so each object is built before its users. Server receives the same active
        /// object and State through its fields.
        /// </summary>
        public override Task Init()
        {
            _flogiClient = new FlogiClient(_activeObject);
            _state = new State(_activeObject, _flogiClient);
            _dmmiTrayClient = new DmmiTrayClient(_activeObject, _state);
            _engineClient = new EngineClient(_activeObject, _state);

            mServer = new Server()
            {
                ActiveObject = _activeObject,
                State = _state,
            };
            return Task.CompletedTask;
        }

        /// <summary>
        /// Bridges the active object to Task. The returned task completes after the action has run
        /// and faults with any exception the action throws, so callers see failures.
        /// </summary>
        private Task Schedule(System.Action action)
        {
            var tcs = new TaskCompletionSource<bool>();

            _activeObject.Schedule(
                () =>
                {
                    try
                    {
                        action();
                        tcs.SetResult(true);
                    }
                    catch (System.Exception e)
                    {
                        tcs.SetException(e);
                    }
                });

            return tcs.Task;
        }

        public override Task Register()
        {
            return Schedule(() => mServer.Register());
        }

        public override Task Connect()
        {
            return Schedule(
                () =>
                {
                    _flogiClient.Connect(StaticMethodAbstraction.Instance.ConnectFlogi());
                    _dmmiTrayClient.Connect(StaticMethodAbstraction.Instance.ConnectDmmiTrayServer());
                    // The engine adapter is connected last, after the logging and tray connections
                    // that its reject handling relies on are in place.
                    _engineClient.Connect(StaticMethodAbstraction.Instance.ConnectCeiadaptermainnode());
                });
        }

        public override Task Start()
        {
            return Schedule(() => _engineClient.Start());
        }

        public override Task Stop()
        {
            return Schedule(() => _engineClient.Stop());
        }

        public override Task Disconnect()
        {
            return Schedule(
                () =>
                {
                    _engineClient.Disconnect();
                    _dmmiTrayClient.Disconnect();
                    _flogiClient.Disconnect();
                });
        }

        /// <summary>
        /// Terminate must be the last call. Afterwards, Schedule would dereference the cleared
        /// _activeObject.
        /// </summary>
        public override Task Terminate()
        {
            return Schedule(
                () =>
                {
                    mServer.Unregister();
                    _engineClient = null;
                    _dmmiTrayClient = null;
                    _flogiClient = null;
                    _state = null;
                    _activeObject = null;
                });
        }

        /// <summary>
        /// Created when the Module is constructed, so StaticMethodAbstraction.Instance must be
        /// replaced before construction to change which active object is used.
        /// </summary>
        private IFace.AO.IActiveObject _activeObject = StaticMethodAbstraction.Instance.CreateActiveObject();
    }
}
