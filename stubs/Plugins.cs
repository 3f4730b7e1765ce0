// Stand-ins for the outside plug-ins the scripts call, which are not on these machines: the
// car-controller asset (RCC_Settings, RCC_CarControllerV3), the ad service (AdsPlugin) and the
// share sheet (SocialNetworks). Nothing is shown or sent; each prints what would leave the game.
using System;

public class RCC_Settings {
	public static readonly RCC_Settings Instance = new RCC_Settings ();
	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 {
}

public class AdsPlugin {
	public static readonly AdsPlugin Instance = new AdsPlugin ();

	public void ShowAd () => Console.WriteLine ("ad shown");
}

public static class SocialNetworks {
	public static void ShareURL (string title, string url) => Console.WriteLine ("share: " + title + " " + url);
}
