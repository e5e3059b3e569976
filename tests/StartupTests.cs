using UnityEngine;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class StartupTests
	{
		[Fact]
		public void StartReachesHome()
		{
			Assert.True(Game.RunUntilScene("SceneHomeHD"));
		}
	}
}
