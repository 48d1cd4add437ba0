using UnityEngine;
using Xunit;

public class GameControlTests {
	[Fact]
	public void MetersCountOnlyWhileCanCountMeters() {
		Game.Load();
		Game.Run(1);
		Assert.Equal(0, gameControl.instance.meters);
		gameControl.instance.canCountMeters = true;
		Game.Run(2);
		Assert.Equal(2, gameControl.instance.meters, 1);
	}
}
