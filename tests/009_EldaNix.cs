using Xunit;
namespace EldaNix.Tests
{
    public class EldaNixTests
    {
        [Fact]
        public void Placeholder() { Assert.True(true); }
    }
}
