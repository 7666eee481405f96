// Stand-in for Unity's MonoBehaviour: coroutines (null, WaitForSeconds, nested coroutines),
// StopCoroutine, Invoke and CancelInvoke. The engine loop in Engine.cs drives them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _waitFor;
        internal double _resumeTime;
        internal int _yieldFrame;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= _yieldFrame) return false;
                Coroutine inner = _waitFor as Coroutine;
                if (inner != null) return inner._done;
                if (_waitFor is WaitForSeconds) return Time.timeAsDouble >= _resumeTime;
                return true;
            }
        }

        /// <summary>
        /// Runs until the next yield; a yielded enumerator runs nested, a finished one hands
        /// control back to its caller.
        /// </summary>
        internal void Step()
        {
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    _done = true;
                    Engine.ReportException(e);
                    return;
                }
                if (_done) return;
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitFor = yielded;
                _yieldFrame = Time.frameCount;
                WaitForSeconds wait = yielded as WaitForSeconds;
                if (wait != null) _resumeTime = Time.timeAsDouble + wait._seconds;
                return;
            }
            _done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal bool _awoken, _started, _onEnabled;

        #region Coroutines
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            _coroutines.Add(c);
            Engine.Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine._done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in _coroutines) c._done = true;
            _coroutines.Clear();
        }
        #endregion

        #region Invoke
        public void Invoke(string methodName, float time) { Engine.Invokes.Add(new Engine.PendingInvoke(this, methodName, Time.timeAsDouble + time)); }

        public void CancelInvoke() { Engine.Invokes.RemoveAll(i => i.Target == this); }

        public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.Target == this && i.Method == methodName); }

        #endregion
    }
}
