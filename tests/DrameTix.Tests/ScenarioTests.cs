using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host runs the user scenario (011) as the other host runs a solution's.
    /// </summary>
    public class ScenarioTests
    {
        [Fact]
        public void ScenarioRuns()
        {
            Assert.Contains("Scenario MyScenario started", TestHost.Run("scenario MyScenario"));
        }
    }
}
