// Stand-in for the Tapjoy plug-in's view types, reported by TapjoyPlugin.viewClosed.
public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
}
