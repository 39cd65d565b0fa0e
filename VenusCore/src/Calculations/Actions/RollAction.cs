/*
 * Builds trees of processing steps: each node transforms an input object with Func and passes a
 * non-null result to each child on a thread-pool task. For each child the node keeps the last task
 * it started and waits for it before starting the next one. So a child gets results from this
 * parent in order and never runs two of them at once. EndWait drains the tree depth-first and
 * marks nodes ended, Setup re-arms them, and Reset also detaches children and clears subclass
 * state. Subclasses wrap delegates or, in VdvProcessAction, a block processor that writes one
 * value per block into alternating buffers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace VenusCore.Gears.Calculations.Actions
{
    public abstract class RollAction : IDisposable
    {
        RollAction[] nextActions;
        /// <summary>
        /// One slot per child holding the last task started for it; Run waits on a slot before
        /// reusing it.
        /// </summary>
        Task[] nextTask;
        /// <summary>
        /// Unsignaled while Run is executing on this node; EndWait blocks on it.
        /// </summary>
        ManualResetEvent runningEvent;

        /// <summary>
        /// Set by EndWait; while true, Run throws until Setup clears it.
        /// </summary>
        bool isEnd;


        public RollAction(params RollAction[] next)
        {
            nextActions = next;
            // Seeds each slot with an empty task so the first Wait in Run has something to
            // complete.
            nextTask = Enumerable.Range(0, nextActions.Length).Select(x => Task.Factory.StartNew(() => { })).ToArray();

            // Starts signaled so EndWait does not block on a node that never ran.
            runningEvent = new ManualResetEvent(true);

            isEnd = false;
        }


        /// <summary>
        /// Returning null stops propagation, so Run starts no children for that input.
        /// </summary>
        public abstract object Func(object arg);
        protected abstract void ResetFunc();


        /// <summary>
        /// Appends children and returns this for chaining; two children plus one joined gives three
        /// slots. Rebuilding nextTask replaces every tracked task with a fresh empty one, so tasks
        /// started before the call are no longer waited on by Run or EndWait.
        /// </summary>
        public virtual RollAction Join(params RollAction[] next)
        {
            if (next.Length > 0)
            {
                int curLen = nextActions.Length;

                Array.Resize(ref nextActions, curLen + next.Length);

                for (int i = 0; i < next.Length; i++)
                {
                    nextActions[curLen + i] = next[i];
                }

                nextTask = Enumerable.Range(0, nextActions.Length).Select(x => Task.Factory.StartNew(() => { })).ToArray();
            }

            return this;
        }


        public void Run(object arg)
        {
            if (isEnd)
            {
                throw new InvalidOperationException();
            }

            try
            {
                // Reset before Func so that EndWait waits for this whole call, including the child
                // launches.
                runningEvent.Reset();

                object next = Func(arg);

                if (next == null)
                {
                    return;
                }

                if (nextActions == null)
                {
                    return;
                }

                // Every child gets the same result object, and since the loop waits in order, a
                // child still busy with the previous result also delays the launch of later
                // children.
                for (int i = 0; i < nextActions.Length; i++)
                {
                    int j = i;

                    nextTask[j].Wait();

                    if (nextActions.Length > j)
                    {
                        nextTask[j] = Task.Factory.StartNew(nextActions[j].Run, next);
                    }
                }
            }
            finally
            {
                // Runs even if Func or a Wait throws, so EndWait cannot hang on this node.
                runningEvent.Set();
            }
        }

        /// <summary>
        /// Waits for this node's current Run, then for each child's last task and that child's
        /// EndWait, recursing through the whole tree before marking this node ended.
        /// </summary>
        public void EndWait()
        {
            runningEvent.WaitOne();

            if (nextActions == null)
            {
                return;
            }

            for (int i = 0; i < nextActions.Length; i++)
            {
                int j = i;

                nextTask[j].Wait();

                nextActions[j].EndWait();
            }

            this.isEnd = true;
        }

        /// <summary>
        /// Clears the ended mark on this node and all descendants so Run is allowed again after
        /// EndWait.
        /// </summary>
        public void Setup()
        {
            this.isEnd = false;

            foreach (var action in this.nextActions)
            {
                action.Setup();
            }
        }

        public void Reset()
        {
            this.Setup();

            // Children are detached only after Setup so the re-arm still reaches them; nextTask
            // keeps its old length but the Run loop bound becomes zero.
            this.nextActions = new RollAction[0];

            this.ResetFunc();
        }

        public virtual void Dispose() { }
    }

    /// <summary>
    /// Adapts a delegate as the step; a null return ends the chain at this node.
    /// </summary>
    public class DelegateRollAction : RollAction
    {
        private Func<object, object> func;

        public DelegateRollAction(Func<object, object> func)
            : base(new RollAction[0])
        {
            this.func = func;
        }

        public DelegateRollAction(Func<object, object> func, params RollAction[] next)
            : base(next)
        {
            this.func = func;
        }

        public override object Func(object arg)
        {
            return this.func(arg);
        }

        protected override void ResetFunc() { }
    }

    /// <summary>
    /// Like DelegateRollAction, but passes the item fixed at construction along with each input.
    /// </summary>
    public class DelegateRollAction<T> : RollAction
    {
        private Func<object, T, object> func;
        private T item;

        public DelegateRollAction(Func<object, T, object> func, T item)
            : base(new RollAction[0])
        {
            this.func = func;
            this.item = item;
        }

        public DelegateRollAction(Func<object, T, object> func, T item, params RollAction[] next)
            : base(next)
        {
            this.func = func;
            this.item = item;
        }

        public override object Func(object arg)
        {
            return this.func(arg, item);
        }

        protected override void ResetFunc() { }
    }

    /// <summary>
    /// Adds abstract buffer allocation and release to the step contract.
    /// </summary>
    public abstract class CalcAction : RollAction
    {
        public abstract void InitBuff();
        public abstract void DeleteBuff();

        public CalcAction(params RollAction[] next)
            : base(next)
        {
        }
    }

    public class VdvProcessAction : CalcAction
    {
        private Drameza.CalculationModule.VdvProcess vdvProcess;
        private Drameza.CalculationModule.FlgPersistent flgPersistent;
        private Drameza.CalculationModule.FlgLastBlock flgLastBlock;

        private int oneBlockSize;

        private double[] buff01;
        private double[] buff02;
        /// <summary>
        /// Flipped by GetBuff; it starts false, so the first call returns buff01.
        /// </summary>
        private bool buffSwitch;

        public override void InitBuff()
        {
            this.buff01 = new double[1];
            this.buff02 = new double[1];
        }
        public override void DeleteBuff()
        {
            this.buff01 = null;
            this.buff02 = null;
        }
        /// <summary>
        /// Alternates buffers on each call, so the array passed downstream for one block is not the
        /// one written for the next block.
        /// </summary>
        private double[] GetBuff()
        {
            this.buffSwitch = !this.buffSwitch;

            if (this.buffSwitch)
            {
                return this.buff01;
            }

            return this.buff02;
        }


        public VdvProcessAction(int rate, int size)
            : base(new RollAction[0])
        {
            this.vdvProcess = new Drameza.CalculationModule.VdvProcess();
            this.vdvProcess.SetParam(rate);

            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
            this.flgLastBlock = Drameza.CalculationModule.FlgLastBlock.LAST_BLOCK_OFF;

            this.oneBlockSize = size;

        }
        public override object Func(object arg)
        {
            var input = (Output<double[]>)arg;

            var buff = this.GetBuff();

            // Exec writes the block's single result into buff[0] by ref; InitBuff must have run
            // first or the indexing throws.
            this.vdvProcess.Exec(input.data, input.size, this.flgPersistent, this.flgLastBlock, ref buff[0]);

            // From the second block on, every call passes PERSISTENT_ON until ResetFunc restores
            // OFF.
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_ON;

            // Downstream always sees size 1, whatever the input size.
            return new Output<double[]> { data = buff, size = 1 };
        }

        protected override void ResetFunc()
        {
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
            this.flgLastBlock = Drameza.CalculationModule.FlgLastBlock.LAST_BLOCK_OFF;
        }

        /// <summary>
        /// Only Exec calls made after this see LAST_BLOCK_ON; ResetFunc turns it off again.
        /// </summary>
        public void SetFlgLastBlock()
        {
            this.flgLastBlock = Drameza.CalculationModule.FlgLastBlock.LAST_BLOCK_ON;
        }

        public override void Dispose()
        {
            this.buff01 = this.buff02 = null;

            // Reset also detaches children and restores both flags.
            this.Reset();
        }
    }
}
