using Xunit;

namespace Tests.Smoke
{
	public class SmokeTests
	{
		[Fact]
		public void RunsUnderMono() => Assert.NotNull(System.Type.GetType("Mono.Runtime"));
	}
}
