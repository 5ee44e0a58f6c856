/*
 * Runs a pool of worker tasks that drain a shared concurrent queue and call a caller-supplied
 * action on each item. Each Enqueue adds the item and then calls CreateTasks. CreateTasks restarts
 * finished or missing worker slots and, when the mode value is negative, grows or shrinks the
 * number of working slots from the queue length and a call counter. Each worker runs TreatQueue,
 * which takes items through TreatEvents until the queue is empty, marks its state as ending and
 * exits. The constructor fixes MaxTasks and the starting slot count from the processor count and
 * the stored parameters.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using TWS_Context;
using TWS_Context.Tasks.Multithreading;
using DorsaLix;
using DorsaLix.Models;
using TWS_Logger;

/*
 * https://stackoverflow.com/questions/9678610/multiple-task-threading-scenario
 */
namespace TWS_Context.Tasks
{
    public class CSmartMultiTasks<T>
    {
        private ConcurrentQueue<T> Queue;
        /// <summary>
        /// Worker slots, allocated with MaxTasks entries on the first CreateTasks call; slot i is
        /// started with NumTask = i in its state.
        /// </summary>
        private MTask[] MTasks;
        private string Log;
        private int MaxTasks;
        private int TimeDeltaCreateTasks;
        /// <summary>
        /// Adaptive mode never shrinks the working slot count to this value or below.
        /// </summary>
        private int PeriodMinTask;
        private int ModeAdhocTasks;
        private int TimeDeltaMinRemoveTask;
        /// <summary>
        /// Upper bound on the slots the restart loop scans; in adaptive mode it is recomputed as
        /// the count of slots with a Task that are flagged as working.
        /// </summary>
        private int CountOffDeltaEvents;
        /// <summary>
        /// Calls seen with a short queue, counted toward a shrink.
        /// </summary>
        private int CountOffDeltaEventsSequentially;
        /// <summary>
        /// Calls since the last resize, counted toward a grow.
        /// </summary>
        private int CountEvents;

        /// <summary>
        /// Running total, in milliseconds, of time spent per item, summed over all workers.
        /// </summary>
        public double moyTreatEvts = 0;
        /// <summary>
        /// Time at which a worker last left TreatQueue.
        /// </summary>
        public DateTime endStats;

        private static object _Lock;
        public CSmartMultiTasks(string log = "")
        {
            Queue = new ConcurrentQueue<T>();
            Log = "";
            MaxTasks = 2;
            TimeDeltaCreateTasks = 5;
            PeriodMinTask = 2;

            Log = (string.IsNullOrWhiteSpace(log)) ? "" : (log + " -> ");

            string ModeSmartTasksOptions = CContext.Controllers.Parameters.GetValue("Adhoc_SmartTask_Options", "Auto");
            TimeDeltaMinRemoveTask = CContext.Controllers.Parameters.GetValue<int>("Adhoc_SmartTask_TimeDelta_Min_RemoveTask", 5);
            // Named values are mapped to option strings before parsing; any text that is not an
            // integer gives mode 0.
            ModeSmartTasksOptions = (ModeSmartTasksOptions == "Auto") ? CStringOptions.DefaultValue :
                                    (ModeSmartTasksOptions == "Mono") ? CStringOptions.ValueMono : ModeSmartTasksOptions;
            if (!int.TryParse(ModeSmartTasksOptions, out ModeAdhocTasks))
                ModeAdhocTasks = 0;

            // For example, 2 processors give MaxTasks 8, while 8 processors give 16.
            int count = Environment.ProcessorCount;
            if (count > 0)
                MaxTasks = (count <= 2) ? (count * 4) : (count * 2);

            TimeDeltaCreateTasks = TimeDeltaMinRemoveTask;
            // A negative mode starts with PeriodMinTask slots and resizes adaptively. A positive
            // mode fixes both the pool size and MaxTasks to that number. Zero uses all MaxTasks
            // slots.
            if (ModeAdhocTasks < 0)
                CountOffDeltaEvents = PeriodMinTask;
            else if (ModeAdhocTasks > 0)
                CountOffDeltaEvents = MaxTasks = ModeAdhocTasks;
            else
                CountOffDeltaEvents = MaxTasks;

            _Lock = new object();
        }

        public bool Contains(T obj)
        {
            bool isOk = false;
            if (Queue != null)
                isOk = Queue.Contains(obj);

            return isOk;
        }

        public void Enqueue(T obj, Action<T> actionDo)
        {
            if (Queue != null)
            {
                Queue.Enqueue(obj);
                CreateTasks(actionDo);
            }
        }

        private void CreateTasks(Action<T> doAct)
        {
            // Allocated once, so a later change to MaxTasks does not resize the array.
            if (MTasks == null)
                MTasks = new MTask[MaxTasks];

            int lenTasks = MTasks.Length;

            for (int i = 0; (i < CountOffDeltaEvents) && (i < lenTasks); i++)
            {
                // A slot is restarted only when it is empty, has no Task, or its task has finished
                // or is ending while still flagged as working. A slot flagged off by a shrink
                // stays idle on this path.
                if (
                     (MTasks[i] == null) ||
                     (MTasks[i].Task == null) ||
                     ((MTasks[i].Task.IsCompleted || ((MTaskState<T>)MTasks[i].Task.AsyncState).IsEnding) && MTasks[i].IsWorkingDo)
                   )
                {
                    MTasks[i] = new MTask();
                    MTasks[i].Task = Task.Factory.StartNew(action: CreateTaskDo,
                                                           state: new MTaskState<T>
                                                           {
                                                               DoTreat = doAct,
                                                               NumTask = i
                                                           },
                                                           cancellationToken: CancellationToken.None,
                                                           creationOptions: TaskCreationOptions.PreferFairness,
                                                           scheduler: TaskScheduler.Default);
                }

            }

            //can I create an additional task?
            if (ModeAdhocTasks < 0)
            {
                bool createTask = false;
                bool deleteTask = false;
                lock (_Lock)
                {
                    // Counted under the lock so that concurrent Enqueue calls each advance the
                    // counter once.
                    int count = ++CountEvents;
                    int queueCount = Queue.Count;

                    CountOffDeltaEvents = MTasks.Count(t => t != null && t.Task != null && t.IsWorkingDo);
                    CLogger.Debug($"{Log}UserTasks = {CountOffDeltaEvents} (queue={queueCount} count={count} seq={CountOffDeltaEventsSequentially}");
                    // Grows or shrinks the pool only once every TimeDeltaCreateTasks calls. With
                    // the default of 5, a sixth worker is added on the fifth Enqueue, or on the
                    // first later one at which more than 5 items are waiting.
                    if ((queueCount > TimeDeltaCreateTasks) && 
                        (count >= TimeDeltaCreateTasks))
                    {
                        CountOffDeltaEventsSequentially = CountEvents = 0;
                        CountOffDeltaEvents = MTasks.Count(t => t != null && t.Task != null && t.IsWorkingDo);

                        if (CountOffDeltaEvents < MaxTasks)
                        {
                            createTask = true;
                        }
                    }
                    else if (queueCount <= TimeDeltaCreateTasks)
                    {
                        count = ++CountOffDeltaEventsSequentially;
                        if (count == TimeDeltaCreateTasks)
                        {
                            CountOffDeltaEventsSequentially = CountEvents = 0;

                            if (
                                (CountOffDeltaEvents > PeriodMinTask) &&
                                (CountOffDeltaEvents <= MaxTasks)
                               )
                            {
                                deleteTask = true;
                            }
                        }
                    }
                }

                if (createTask)
                {
                    // The new worker goes into the slot just past the working count; the branch
                    // runs only when that count is below MaxTasks, so the index stays inside the
                    // array.
                    MTasks[CountOffDeltaEvents] = new MTask();
                    MTasks[CountOffDeltaEvents].Task = Task.Factory.StartNew(action: CreateAdditionalTaskDo,
                                                           state: new MTaskState<T>
                                                           {
                                                               DoTreat = doAct,
                                                               NumTask = CountOffDeltaEvents
                                                           },
                                                           cancellationToken: CancellationToken.None,
                                                           creationOptions: TaskCreationOptions.PreferFairness,
                                                           scheduler: TaskScheduler.Default);

                    CountOffDeltaEvents = MTasks.Count(t => t != null && t.Task != null && t.IsWorkingDo);
                }

                if (deleteTask)
                {
                    // Targets the highest working slot: with 4 working slots and PeriodMinTask 2,
                    // slot 3 is retired.
                    if (
                        (MTasks[CountOffDeltaEvents - 1] != null) &&
                        (MTasks[CountOffDeltaEvents - 1].Task.IsCompleted)
                       )
                    {
                        MTasks[CountOffDeltaEvents - 1].Task = null;
                    }
                    else if (MTasks[CountOffDeltaEvents - 1] != null)
                    {
                        // A running worker is only flagged off; it keeps draining until the queue
                        // is empty and then exits.
                        MTasks[CountOffDeltaEvents - 1].IsWorkingDo = false;
                    }
                }
            }
        }

        private void TreatQueue(MTaskState<T> state)
        {
            // Each worker marks itself ending once the queue looks empty, then looks once more
            // and exits when it is still empty. Later Enqueue calls restart ending or finished
            // slots through CreateTasks.
            do
            {
                // Each item's start time is taken before its dequeue, so the summed time includes
                // dequeuing as well as the action.
                while (TreatEvents(out T result, out DateTime start))
                {
                    if (state != null)
                        state.DoTreat(result);

                    moyTreatEvts += (DateTime.Now - start).TotalMilliseconds;
                }
                state.IsEnding = true;
                // Stops the IsEnding store from being reordered after the following IsEmpty read,
                // so an item enqueued in between is either seen here or seen as ending by
                // CreateTasks.
                Thread.MemoryBarrier();
            }
            while (!Queue.IsEmpty);
            // Marks when this worker leaves the loop.
            endStats = DateTime.Now;
        }

        private bool TreatEvents(out T result, out DateTime start)
        {
            bool isOk = false;

            result = default(T);
            start = DateTime.Now;
            // Skips the lock when the queue already looks empty; TryDequeue can still fail if
            // another worker took the last item first.
            if (Queue.Count > 0)
            {
                // Dequeues from all workers go through this lock one at a time.
                lock (Queue)
                {
                    isOk = Queue.TryDequeue(out result);
                }
            }

            return isOk;
        }

        private void CreateTaskDo(object obj)
        {
            // Entry point for Task.Factory.StartNew; the boxed state is cast back to the worker's
            // MTaskState.
            TreatQueue(obj as MTaskState<T>);
        }

        private void CreateAdditionalTaskDo(object obj)
        {
            // Entry point for workers added by an adaptive grow; it runs the same loop as the
            // restarted slots.
            TreatQueue(obj as MTaskState<T>);
        }
    }
}
