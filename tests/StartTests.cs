/*
 * The start: the host's first scene leads to the menu, which shows the default profile's name.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneReachesTheMenuWithTheDefaultProfile()
	{
		TestHost.Fresh();
		string shown = Host.Commands.Start();
		Assert.Contains("scene Logo", shown);
		Assert.Contains("scene Menu", shown);
		Assert.Contains("ProfileName Player", shown);
	}
}
