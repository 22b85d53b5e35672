using UnityEngine;
using Xunit;

public class RoadTests : WorldTest
{
	[Fact]
	public void CarDrivesIntoTheWorkshop()
	{
		string output = Run("enter DoorOpen Car", "enter DoorInside Car", "wait 0.3", "show");

		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("UI Root/pnWorkshop/lbCredits: 0", output);
		Assert.Contains("UI Root/pnWorkshop/lbDistanceUnit: km", output);
	}
}
