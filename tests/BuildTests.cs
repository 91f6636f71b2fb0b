using Xunit;

namespace Tests
{
    public class BuildTests
    {
        [Fact]
        public void TestRunnerRuns() => Assert.True(true);
    }
}
