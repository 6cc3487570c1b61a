using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Threading;
using DrameTix.Data;
using ReversedCollections;

namespace DrameTix.Simulation
{
    /// <summary>
    /// Replays data series: the objects of the input series, merged in time order, are raised one
    /// by one as NewObject. At MaxSpeed they follow each other at once; at UserDefinedSpeed the
    /// time between two objects is waited, divided by SpeedMultiplier. A run goes on a thread of
    /// its own: Pause holds it, Continue resumes it and Stop ends it; each change of CurrentState
    /// raises StateChanged.
    /// </summary>
    [TypeConverter(typeof(SimulatorConverters.SimulatorConverter))]
    public class Simulator
    {
        private List<IDataSeries> inputSeries = new List<IDataSeries>();
        private SimulationMode simulationMode = SimulationMode.MaxSpeed;
        private double speedMultiplier = 1;
        private volatile SimulatorState state;
        private Thread thread;
        // Set while the run may go on: reset by Pause, set by Continue and Stop.
        private ManualResetEvent resumed = new ManualResetEvent(true);
        // Set by Stop: ends the run, also while it waits between two objects.
        private ManualResetEvent stopped = new ManualResetEvent(false);

        public event EventHandler EnterSimulation;
        public event EventHandler ExitSimulation;
        public event EventHandler StateChanged;
        public event SeriesObjectEventHandler NewObject;
        public event ExceptionEventHandler Error;

        [Editor(typeof(DataSeriesEditors.DataSeriesCollectionEditor), typeof(UITypeEditor))]
        public List<IDataSeries> InputSeries
        {
            get { return inputSeries; }
        }

        [DefaultValue(SimulationMode.MaxSpeed)]
        public SimulationMode SimulationMode
        {
            get { return simulationMode; }
            set { simulationMode = value; }
        }

        [DefaultValue(1.0)]
        public double SpeedMultiplier
        {
            get { return speedMultiplier; }
            set { speedMultiplier = value; }
        }

        public SimulatorState CurrentState
        {
            get { return state; }
        }

        /// <summary>
        /// Starts a run when stopped; with wait, returns when it has ended.
        /// </summary>
        public void Start(bool wait)
        {
            if (state != SimulatorState.Stopped)
                return;
            stopped.Reset();
            resumed.Set();
            SetState(SimulatorState.Running);
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
            if (wait)
                thread.Join();
        }

        public void Pause()
        {
            if (state != SimulatorState.Running)
                return;
            resumed.Reset();
            SetState(SimulatorState.Paused);
        }

        public void Continue()
        {
            if (state != SimulatorState.Paused)
                return;
            SetState(SimulatorState.Running);
            resumed.Set();
        }

        /// <summary>
        /// Ends the run; with wait, returns when it has ended (not from the run's own handlers).
        /// </summary>
        public void Stop(bool wait)
        {
            if (state == SimulatorState.Stopped)
                return;
            stopped.Set();
            resumed.Set();
            if (wait && thread != Thread.CurrentThread)
                thread.Join();
        }

        public override string ToString()
        {
            return string.Format("{0}, {1} series", state, inputSeries.Count);
        }

        private void SetState(SimulatorState state)
        {
            this.state = state;
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        private void Run()
        {
            try
            {
                if (EnterSimulation != null)
                    EnterSimulation(this, EventArgs.Empty);
                Replay();
            }
            catch (Exception e)
            {
                if (Error != null)
                    Error(new ExceptionEventArgs(e));
            }
            finally
            {
                if (ExitSimulation != null)
                    ExitSimulation(this, EventArgs.Empty);
                SetState(SimulatorState.Stopped);
            }
        }

        /// <summary>
        /// Raises the objects of the input series in time order: the readers of the series wait
        /// in a queue sorted by the time of their next object.
        /// </summary>
        private void Replay()
        {
            ReversedArrayList queue = new ReversedArrayList();
            foreach (IDataSeries series in inputSeries)
            {
                SeriesReader reader = new SeriesReader(series);
                if (reader.Object != null)
                    queue.Add(reader);
            }
            queue.Sort();
            DateTime last = DateTime.MinValue;
            while (queue.Count > 0)
            {
                SeriesReader reader = (SeriesReader)queue[0];
                DateTime time = reader.Object.DateTime;
                TimeSpan wait = TimeSpan.Zero;
                if (simulationMode == SimulationMode.UserDefinedSpeed && last != DateTime.MinValue)
                    wait = TimeSpan.FromTicks((long)((time - last).Ticks / speedMultiplier));
                if (stopped.WaitOne(wait))
                    return;
                // A Pause during the wait holds the object back until Continue or Stop.
                resumed.WaitOne();
                if (stopped.WaitOne(0))
                    return;
                last = time;
                queue.RemoveAt(0);
                if (NewObject != null)
                    NewObject(new SeriesObjectEventArgs(reader.Series, reader.Object));
                if (reader.MoveNext())
                {
                    int i = 0;
                    while (i < queue.Count && ((SeriesReader)queue[i]).CompareTo(reader) <= 0)
                        i++;
                    queue.Insert(i, reader);
                }
            }
        }

        /// <summary>
        /// Goes through the objects of one series; Object is null past the end.
        /// </summary>
        private class SeriesReader : IComparable
        {
            private IDataSeries series;
            private int index;
            private IDataObject obj;

            public SeriesReader(IDataSeries series)
            {
                this.series = series;
                this.index = -1;
                MoveNext();
            }

            public IDataSeries Series
            {
                get { return series; }
            }

            public IDataObject Object
            {
                get { return obj; }
            }

            public bool MoveNext()
            {
                index++;
                obj = index < series.Count ? (IDataObject)series[index] : null;
                return obj != null;
            }

            public int CompareTo(object other)
            {
                return obj.DateTime.CompareTo(((SeriesReader)other).obj.DateTime);
            }
        }
    }
}
