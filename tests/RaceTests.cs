using Xunit;

public class RaceTests
{
	[Fact]
	public void ACollisionSpoilsOnlyADriftThatIsShowing()
	{
		var play = Play.Race("hit");
		Assert.False(CollisionDetection.NoDrifting);
		play.Run("hold Space 1", "hit");
		Assert.True(CollisionDetection.NoDrifting);
	}
}
