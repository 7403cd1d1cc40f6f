using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.DomainServices.Client;

namespace SL.MVVMS.RIA {
    /// <summary>
    /// Groups domain context operations so that one callback runs when all of them have finished.
    /// </summary>
    public class DomainContextLoadBatch {
        Action<DomainContextLoadBatch> _onComplete;
        List<OperationBase> _operations = new List<OperationBase>();
        bool _canComplete;
        bool _completed;

        /// <summary>
        /// The callback runs once CanComplete is set and every added operation has finished.
        /// </summary>
        public DomainContextLoadBatch(Action<DomainContextLoadBatch> onComplete) {
            _onComplete = onComplete;
        }

        /// <summary>
        /// Adds an operation. A failed operation's error is reported by the batch, so it is marked
        /// handled as it finishes and listed in FailedOperations.
        /// </summary>
        public void Add(OperationBase operation) {
            _operations.Add(operation);
            operation.Completed += (s, e) => {
                if (operation.HasError)
                    operation.MarkErrorAsHandled();
                TryComplete();
            };
        }

        /// <summary>
        /// Set once no more operations will be added.
        /// </summary>
        public bool CanComplete {
            get { return _canComplete; }
            set {
                _canComplete = value;
                TryComplete();
            }
        }

        public IEnumerable<OperationBase> FailedOperations {
            get { return _operations.Where(o => o.HasError).ToList(); }
        }

        public int FailedOperationCount {
            get { return FailedOperations.Count(); }
        }

        void TryComplete() {
            if (_completed || !_canComplete || _operations.Any(o => !o.IsComplete))
                return;
            _completed = true;
            _onComplete(this);
        }
    }
}
