/*
 * Wraps an object reference in a disposable holder so that releasing it is tied to disposal.
 * Several C<T> wrappers can share one WrapperData cell. Only the wrapper recorded as Owner passes
 * the instance to C.Release when it is disposed, and WrapAsOwner hands that role to a new wrapper.
 * The static C helpers build owning or non-owning wrappers and can add them to a caller's
 * IDisposable collection. CC collects raw references and passes each one to MarshalHelper.Release
 * when it is disposed.
 */
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office.Client
{
    public class C<T> : DisposableTracker
        where T : class
    {
        /// <summary>
        /// This is a shared cell. Wrappers created through WrapAsOwner point at the same
        /// WrapperData, so when one wrapper clears Instance, every wrapper sees the change.
        /// </summary>
        WrapperData _data;

        public C(T com, bool isOwner)
            : this(new WrapperData { Instance = com }, isOwner)
        {
        }

        /// <summary>
        /// A non-owning wrapper leaves Owner as it is, so an earlier owner keeps the duty to
        /// release. An owning wrapper overwrites Owner, which takes that duty away from the
        /// previous owner.
        /// </summary>
        private C(WrapperData data, bool isOwner)
        {
            _data = data;
            if (isOwner)
                _data.Owner = this;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Only the current owner releases the instance. A wrapper whose ownership was taken by
            // WrapAsOwner disposes without touching it. Clearing Owner afterwards means a repeated
            // Dispose fails the owner check.
            if (disposing && _data.Owner == this)
            {
                C.Release(ref _data.Instance);
                _data.Owner = null;
            }
        }

        /// <summary>
        /// The returned wrapper becomes the owner. This wrapper can still read Com, but its Dispose
        /// no longer releases the instance. Example: with a = x.WrapReference() and b =
        /// a.WrapAsOwner(), disposing b releases x, and a.Com then returns null.
        /// </summary>
        public C<T> WrapAsOwner()
        {
            return new C<T>(_data, true);
        }

        public T Com { get { return _data.Instance; } }

        sealed class WrapperData
        {
            public T Instance;
            public C<T> Owner;
        }
    }

    public static class C
    {
        public static void Release<T>(ref T instance) where T : class
        {
            // A null instance is skipped. The caller's variable is nulled through ref, so a second
            // call with the same variable does nothing.
            if (instance != null)
            {
                MarshalHelper.Release(instance);
                instance = null;
            }
        }

        /// <summary>
        /// The owning wrapper is added to items before it is returned. Disposing the members of
        /// that collection is left to whoever holds items.
        /// </summary>
        public static C<TItem> Wrap<TItem>(this TItem instance,
            System.Collections.Generic.ICollection<System.IDisposable> items)
            where TItem : class
        {
            var wrapper = new C<TItem>(instance, true);
            items.Add(wrapper);
            return wrapper;
        }

        public static C<T> Wrap<T>(this T instance) where T : class
        {
            return new C<T>(instance, true);
        }

        public static C<object> WrapDynamic(object instance)
        {
            return new C<object>(instance, true);
        }

        public static C<object> WrapDynamic(object instance,
            System.Collections.Generic.ICollection<System.IDisposable> items)
        {
            var wrapper = new C<object>(instance, true);
            items.Add(wrapper);
            return wrapper;
        }

        /// <summary>
        /// The returned wrapper does not own the instance, so disposing it leaves the instance
        /// unreleased.
        /// </summary>
        public static C<T> WrapReference<T>(this T instance) where T : class
        {
            return new C<T>(instance, false);
        }

        public static C<TItem> WrapReference<TItem>(this TItem instance,
            System.Collections.Generic.ICollection<System.IDisposable> items)
            where TItem : class
        {
            var wrapper = new C<TItem>(instance, false);
            items.Add(wrapper);
            return wrapper;
        }
    }

    public class CC : System.IDisposable
    {
        System.Collections.Generic.List<object> _instances = new System.Collections.Generic.List<object>();

        /// <summary>
        /// The finalizer passes false, and that path releases nothing. Only an explicit Dispose
        /// releases the collected references.
        /// </summary>
        ~CC()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // After the first Dispose, _instances is null, so a repeated Dispose does nothing. Add
            // and Clear must not be called after Dispose because the list is gone.
            if (disposing && (_instances != null))
            {
                foreach (var instance in _instances)
                {
                    MarshalHelper.Release(instance);
                }
                _instances = null;
            }
        }

        /// <summary>
        /// A null instance is not recorded but is still returned, so the call can wrap an
        /// expression inline.
        /// </summary>
        public T Add<T>(T instance) where T : class
        {
            if (instance != null)
                _instances.Add(instance);
            return instance;
        }

        /// <summary>
        /// Clear drops the references without releasing them. A later Dispose releases only the
        /// references added after the Clear.
        /// </summary>
        public void Clear()
        {
            _instances.Clear();
        }
    }
}
