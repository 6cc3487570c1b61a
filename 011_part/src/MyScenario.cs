/*
 * Scenario subclass whose Run override only calls the inherited Start.
 */
using OpenQuant.API;
using OpenQuant.API.Engine;
using OpenQuant.API.Indicators;

public class MyScenario: Scenario
{
  public override void Run()
  {
    base.Start();
  }
}
