using System;

namespace Cyrovio.Common
{
    /// <summary>
    /// Reads and writes a value through a getter and a setter.
    /// </summary>
    public class Ref<T>
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;

        public Ref(Func<T> getter, Action<T> setter)
        {
            this.getter = getter;
            this.setter = setter;
        }

        public T Value
        {
            get { return getter(); }
            set { setter(value); }
        }
    }

    /// <summary>
    /// A related object with the Ref of its ID.
    /// </summary>
    public class RelationHandler<T>
    {
        public RelationHandler(Ref<int?> id, T value)
        {
            ID = id;
            Value = value;
        }

        public Ref<int?> ID { get; private set; }

        public T Value { get; private set; }
    }
}
