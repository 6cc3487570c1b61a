// Stand-in for the plug-in API of another host application (OpenQuant.API): the user scenario.
// That host creates the scenario of a solution and calls Run, whose default starts the solution;
// here the host has no solution to run, so starting only tells it the scenario started.
using System;

namespace OpenQuant.API.Engine
{
    public class Scenario
    {
        public event EventHandler Started;

        public virtual void Run()
        {
            Start();
        }

        public void Start()
        {
            if (Started != null)
                Started(this, EventArgs.Empty);
        }
    }
}

namespace OpenQuant.API.Indicators
{
    /// <summary>
    /// The scenario imports this namespace; none of its indicators is used, so it holds only this
    /// base.
    /// </summary>
    public abstract class Indicator
    {
    }
}
