/*
 * Keeps a lock-guarded list of subscriptions, each pairing a handler with a ThreadOption, a new
 * token, and the SynchronizationContext captured at Subscribe. Publish copies the list, then runs
 * each handler inline, posts it to its captured context, or queues it to the thread pool;
 * Unsubscribe drops the entry that holds the given token.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Qualetec.Observer
{
    /// <summary>
    /// An event that subscribers join with a handler and a ThreadOption and leave with the token
    /// Subscribe returned. UIThread handlers run through the SynchronizationContext that was current
    /// when they subscribed (or directly when there was none).
    /// </summary>
    public class CompositeEvent<TPayload>
    {
        private class Subscription
        {
            public SubscriptionToken Token;
            public Action<TPayload> Action;
            public ThreadOption ThreadOption;
            public SynchronizationContext Context;
        }

        /// <summary>
        /// Locked on itself in Subscribe, Unsubscribe and Publish; handlers always run after the
        /// lock is released.
        /// </summary>
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            // Defaults to PublisherThread, so the handler runs inline inside Publish.
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // Every call creates a new token, so subscribing the same action twice gives two
            // entries and two calls per Publish.
            var subscription = new Subscription
            {
                Token = new SubscriptionToken(),
                Action = action,
                ThreadOption = threadOption,
                Context = SynchronizationContext.Current
            };
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            // Tokens compare by reference, so at most one entry matches; a token that is unknown
            // or already removed removes nothing.
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Token == token);
        }

        public virtual void Publish(TPayload payload)
        {
            Subscription[] subscriptions;
            // Because this snapshot is taken under the lock, handlers that subscribe or
            // unsubscribe during Publish affect only later publishes, not the loop in progress.
            lock (_subscriptions)
                subscriptions = _subscriptions.ToArray();

            foreach (var subscription in subscriptions)
            {
                var action = subscription.Action;
                switch (subscription.ThreadOption)
                {
                    case ThreadOption.UIThread:
                        // Posts only when a context was captured and it differs from the current
                        // one.
                        if (subscription.Context != null && subscription.Context != SynchronizationContext.Current)
                            subscription.Context.Post(state => action(payload), null);
                        else
                            action(payload);
                        break;
                    case ThreadOption.BackgroundThread:
                        // Queued handlers can run after Publish returns, in no fixed order
                        // relative to one another.
                        ThreadPool.QueueUserWorkItem(state => action(payload));
                        break;
                    default:
                        // An exception thrown here, or in the inline UIThread branch, leaves
                        // Publish and skips the rest of the snapshot.
                        action(payload);
                        break;
                }
            }
        }
    }
}
