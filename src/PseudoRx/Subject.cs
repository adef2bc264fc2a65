/*
 * Implements a minimal push source that is also its own observer: the constructor stores a runner,
 * Do and DoOnError add handlers and return the same instance for chaining, and Run passes the
 * subject to the runner, which pushes values through OnNext and failures through OnError.
 */
using System;

namespace PseudoRx
{
    public class Subject<T> : IObservable<T>, IObserver<T>
    {
        private readonly Action<IObserver<T>> runner;

        private Action<Exception> onError = null;
        /// <summary>
        /// Starts as a no-op so OnNext can invoke the delegate before any handler is added.
        /// </summary>
        private Action<T> onNext = a => { };


        public Subject(Action<IObserver<T>> runner)
        {
            if (runner == null) { throw new System.ArgumentNullException("runner"); }
            this.runner = runner;
        }

        public void Run()
        {
            runner(this);
        }

        public void Dispose()
        {
            onNext = null;
            onError = null;
        }

        public IObservable<T> Do(Action<T> onNext)
        {
            if (onNext == null) { throw new System.ArgumentNullException("onNext"); }
            // Next handlers add up, and every registered one receives values.
            this.onNext += onNext;            
            return this;
        }
        
        public IObservable<T> DoOnError(Action<Exception> onError)
        {
            if (onError == null) { throw new System.ArgumentNullException("onError"); }
            this.onError += onError;
            return this;
        }
        
        public void OnError(Exception ex)
        {
            if (onError == null)
            {
                throw ex;
            }
            
            onError(ex);
        }

        public void OnNext(T value)
        {
            try
            {
                onNext(value);
            }
            catch (Exception e)
            {
                // A next handler that throws is routed to OnError, so with no error handler the
                // exception is rethrown.
                OnError (e);
            }
        }
    }   
}
