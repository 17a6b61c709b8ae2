// Stand-in for the maker's active-object library (Ixvera.IFace.AO): runs scheduled actions
// one at a time, in the order scheduled, on one background thread of its own.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Ixvera.IFace.AO
{
    public interface IActiveObject
    {
        void Schedule(Action action);
        Inner<T> CreateInner<T>(T value);
    }

    public class Inner<T>
    {
        public Inner(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public static class ActiveObjectFactory
    {
        public static IActiveObject CreateActiveObject()
        {
            return new ActiveObject();
        }

        private class ActiveObject : IActiveObject
        {
            private readonly BlockingCollection<Action> _actions = new BlockingCollection<Action>();

            public ActiveObject()
            {
                new Thread(() =>
                {
                    foreach (var action in _actions.GetConsumingEnumerable())
                    {
                        action();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Schedule(Action action)
            {
                _actions.Add(action);
            }

            public Inner<T> CreateInner<T>(T value)
            {
                return new Inner<T>(value);
            }
        }
    }
}
