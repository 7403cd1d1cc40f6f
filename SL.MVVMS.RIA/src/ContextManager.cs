using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using System.Windows;

namespace SL.MVVMS.RIA {
    /// <summary>
    /// Wraps a DomainContext so that its operations report errors through one handler and can be
    /// grouped into batches.
    /// </summary>
    [Obsolete("ContextManager functions are now integrated with the ViewModel Base Class")]
    public class ContextManager {
        internal DomainContext ServerContext { get { return _context; } }

        DomainContext _context;
        Action<Exception> _onError;
        List<OperationBase> _possiblyPendingOperations;
        DomainContextLoadBatch _loadingBatch = null;
        List<DomainContextLoadBatch> _batches;

        public ContextManager(DomainContext context, Action<Exception> onError) {
            _context = context;
            _onError = onError;
            _possiblyPendingOperations = new List<OperationBase>();
            _batches = new List<DomainContextLoadBatch>();
        }

        /// <summary>
        /// Loads data from the server per a defined SL 4.0 EntityQuery. Replaces all entities in the cache with the same type.
        /// </summary>
        /// <param name="Query">RIA-Defined Query</param>
        public LoadOperation LoadData(EntityQuery Query) { return LoadData(Query, LoadBehavior.RefreshCurrent, null, false, null); }
        /// <summary>
        /// Loads data from the server per a defined SL 4.0 EntityQuery. ProcessDeletes determines if all the entities in the cache of the item type will be replaced by the results of the query.
        /// </summary>
        /// <param name="Query">RIA-Defined Query</param>
        /// <param name="ProcessDeletes">Whether or not all items in the cache of the same type will be replaced.</param>
        public LoadOperation LoadData(EntityQuery Query, bool ProcessDeletes) { return LoadData(Query, LoadBehavior.RefreshCurrent, null, ProcessDeletes, null); }
        /// <summary>
        /// Loads data from the server per a defined SL 4.0 EntityQuery.  Replaces all entities in the cache with the same type.  Allows for a function call upon completion.
        /// </summary>
        /// <param name="Query">RIA-Defined Query</param>
        /// <param name="OnLoadComplete">Function called after finishing all query processing if successful.</param>
        public LoadOperation LoadData(EntityQuery Query, Action OnLoadComplete) { return LoadData(Query, LoadBehavior.RefreshCurrent, OnLoadComplete, false, null); }
        /// <summary>
        /// Loads data from the server per a defined SL 4.0 EntityQuery. ProcessDeletes determines if all the entities in the cache of the item type will be replaced by the results of the query. Allows for a function call upon completion.
        /// </summary>
        /// <param name="Query">RIA-Defined Query</param>
        /// <param name="OnLoadComplete">Function called after finishing all query processing if successful.</param>
        /// <param name="ProcessDeletes">Whether or not all items in the cache of the same type will be replaced.</param>
        public LoadOperation LoadData(EntityQuery Query, Action OnLoadComplete, bool ProcessDeletes) { return LoadData(Query, LoadBehavior.RefreshCurrent, OnLoadComplete, ProcessDeletes, null); }
        /// <summary>
        /// Loads data from the server per a defined SL 4.0 EntityQuery. ProcessDeletes determines if all the entities in the cache of the item type will be replaced by the results of the query.
        /// </summary>
        /// <param name="Query">RIA-Defined Query</param>
        /// <param name="OnLoadComplete">Function called after finishing all query processing if successful.</param>
        /// <param name="ProcessDeletes">Whether or not all items in the cache of the same type will be replaced.</param>
        public LoadOperation LoadData(EntityQuery Query, LoadBehavior Behavior, Action OnLoadComplete, bool ProcessDeletes) { return LoadData(Query, Behavior, OnLoadComplete, ProcessDeletes, null); }
        /// <summary>
        /// Loads data from the server per a defined SL 4.0 EntityQuery.  Replaces all entities in the cache with the same type.  Allows for a function call upon completion.  Allows for a filter to be used on entity subcol.
        /// </summary>
        /// <param name="Query">RIA-Defined Query</param>
        /// <param name="OnLoadComplete">Function called after finishing all query processing if successful.</param>
        /// <param name="ProcessDeletes">determines if a filter is to be used.</param>
        /// <param name="DeleteFilter">The filter to be used to discern which entities should be removed from the cache.</param>
        public LoadOperation LoadData(EntityQuery Query, LoadBehavior Behavior, Action OnLoadComplete, bool ProcessDeletes, Func<DeleteEventArgs, bool> DeleteFilter) {
            // With no filter, the cached set of this entity type is emptied before the request is
            // sent, so the cache holds only what this query returns.
            if (ProcessDeletes && DeleteFilter == null) {
                _context.EntityContainer.GetEntitySet(Query.EntityType).Clear();
            }
            // The current batch is passed as user state, which is how the completion callback
            // tells batched operations apart.
            var op = _context.Load(Query, Behavior, (lo) => {
                _possiblyPendingOperations.Remove(lo);
                if (lo.HasError) {
                    // A non-null UserState marks the operation as part of a batch, whose own
                    // callback reports errors; the error is then left unhandled here.
                    if (lo.UserState == null) {
                        if (_onError != null)
                            CallOnUI(() => _onError(lo.Error));
                        // Marking the error as handled stops RIA Services from throwing it; if no
                        // handler is set, the error is dropped silently.
                        lo.MarkErrorAsHandled();
                    }
                } else {
                    if (ProcessDeletes && DeleteFilter != null) {
                        // Single() throws unless the container holds exactly one entity set of the
                        // query's entity type.
                        EntitySet es = _context.EntityContainer.EntitySets.Where((e) => e.EntityType == lo.EntityQuery.EntityType).Single();
                        // ToList() takes a snapshot first, because detaching entities while
                        // enumerating the set itself would change it mid-loop.
                        var res = es.Cast<Entity>().Where((e) => !lo.Entities.Contains(e)).ToList();
                        foreach (var item in res) {
                            // Only cached entities that are absent from this result and accepted
                            // by the filter are detached; the others stay cached.
                            if (DeleteFilter != null && DeleteFilter(new DeleteEventArgs(item))) {
                                es.Detach(item);
                            }
                        }
                    }
                    // Inside a batch the per-load callback is skipped; only the batch completion
                    // callback runs.
                    if (lo.UserState == null && OnLoadComplete != null) CallOnUI(OnLoadComplete);
                }
            }, _loadingBatch);
            if (_loadingBatch != null)
                _loadingBatch.Add(op);
            // The operation is tracked until its callback removes it.
            _possiblyPendingOperations.Add(op);
            return op;
        }
        /// <summary>
        /// Submits all changes to the server.  Allows for a function call upon completion.
        /// </summary>
        /// <param name="OnSaveComplete">Function called after completion of the save operation.</param>
        public SubmitOperation SaveData(Action OnSaveComplete) {
            var op = _context.SubmitChanges((so) => {
                _possiblyPendingOperations.Remove(so);
                if (so.HasError) {
                    if (so.UserState == null) {
                        if (_onError != null)
                            CallOnUI(() => _onError(so.Error));
                        so.MarkErrorAsHandled();
                    }
                } else if (so.UserState == null && OnSaveComplete != null)
                    CallOnUI(() => OnSaveComplete());
            }, _loadingBatch);
            if (_loadingBatch != null)
                _loadingBatch.Add(op);
            _possiblyPendingOperations.Add(op);
            return op;
        }
        /// <summary>
        /// Calls a server function.
        /// </summary>
        /// <param name="Operation">the RIA Method Call</param>
        public void InvokeCall(InvokeOperation Operation) { InvokeCall(Operation, null); }
        /// <summary>
        /// Calls a server function.  Allows for a function call upon completion.
        /// </summary>
        /// <param name="Operation">the RIA Method Call</param>
        /// <param name="OnCallComplete">Function called after completion of the call.</param>
        public void InvokeCall(InvokeOperation Operation, Action OnCallComplete) {
            // The handler is attached after the operation has been created, so an operation that
            // has already completed may never raise this event.
            Operation.Completed += new EventHandler(delegate(object s, EventArgs ea) {
                _possiblyPendingOperations.Remove(Operation);
                if (Operation.HasError) {
                    if (Operation.UserState == null) {
                        if (_onError != null)
                            CallOnUI(() => _onError(Operation.Error));
                        Operation.MarkErrorAsHandled();
                    }
                } else if (Operation.UserState == null && OnCallComplete != null)
                    CallOnUI(OnCallComplete);
            });
            // The invoke operation gets no batch user state, so when it belongs to a batch its
            // callback still reports its own errors and completion.
            if (_loadingBatch != null)
                _loadingBatch.Add(Operation);
            _possiblyPendingOperations.Add(Operation);
        }
        /// <summary>
        /// Starts a batch of queries such that only one call to the server for all queries within the batch.
        /// </summary>
        /// <param name="OnBatchComplete">Callback function that will execute upon full completion of all queries in the batch.</param>
        public void StartBatch(Action OnBatchComplete) {
            // The batch callback runs once all added operations are finished and CanComplete is
            // set; failures are joined into one message, e.g. "The following failures occurred: A,
            // B, ".
            _loadingBatch = new DomainContextLoadBatch((batch) => {
                _batches.Remove(batch);
                if (batch.FailedOperationCount > 0) {
                    string errMsg = "The following failures occurred: ";
                    foreach (OperationBase o in batch.FailedOperations) {
                        errMsg += o.Error.Message + ", ";
                        o.MarkErrorAsHandled();
                    }
                    if (_onError != null)
                        CallOnUI(() => _onError(new Exception(errMsg)));
                } else
                    CallOnUI(OnBatchComplete);
            });
            // The batch is kept in this list until it completes, because no other field holds it
            // after EndBatch.
            _batches.Add(_loadingBatch);
        }
        /// <summary>
        /// Ends the current batch of queries and submits all to the server.
        /// </summary>
        public void EndBatch() {
            // EndBatch assumes StartBatch was called first; otherwise _loadingBatch is null and
            // this line throws.
            _loadingBatch.CanComplete = true;
            // Operations started after this point are no longer added to the batch.
            _loadingBatch = null;
        }
        /// <summary>
        /// Results and errors arrive off the UI thread, so all user callbacks go through the UI
        /// dispatcher.
        /// </summary>
        static void CallOnUI(Action action) {
            UIDispatcher.CallOnUI(action);
        }
    }
}
