// Stand-in for the maker's module-host interface (Ixvera.IFace.Pri2): the calls the module host makes on a module.
using System.Threading.Tasks;

namespace Ixvera.IFace.Pri2
{
    public abstract class ModuleRequest
    {
        public abstract Task Init();
        public abstract Task Register();
        public abstract Task Connect();
        public abstract Task Start();
        public abstract Task Stop();
        public abstract Task Disconnect();
        public abstract Task Terminate();
    }

    public class ForwardingModule<T> : ModuleRequest where T : ModuleRequest, new()
    {
        private readonly T _module = new T();

        public override Task Init() => _module.Init();
        public override Task Register() => _module.Register();
        public override Task Connect() => _module.Connect();
        public override Task Start() => _module.Start();
        public override Task Stop() => _module.Stop();
        public override Task Disconnect() => _module.Disconnect();
        public override Task Terminate() => _module.Terminate();
    }
}
