/// Quick access to overlay UI modes.
/// 
/// adverts -		No ads set.
/// externals -		No external urls.
/// tracking -		No tracking logs.
public enum OverlayMode {
	/// <summary>
	/// Ordered from fewest to most restrictions; each mode after Full turns off one more feature.
	/// </summary>
	Full,
	NoAdverts,
	NoAdvertsNoExternals,
	NoAdvertsNoExternalsNoTracking,
	Disabled
}
public enum PlantType {
	Plant_GasStation,
	Plant_Pigtv,
	Plant_Earth,
	Plant_Feedalien,
	Plant_Blackhole
}
/// Type of deployment platform. Similar to "operator" system command.
public enum DeploymentPlatform {Google, iOS, Amazon, Samsung, ToysRUs, Other, WindowsPhone, WindowsStore, WindowsUniversal, AmazonFreeTime, iOSShopDemo, Android360, KDDITest, KDDILive, AppPass_softbank, AppPass_sprint, All};

public enum FlurryAdPlacement {
 BannerBottom,
 BannerTop,
 FullScreen
}
public enum EffectsType{
	None,
	Eating,
	ShowerWater,
	Heart,
	Slide,
	BigSplash,
	SmallSplash,
	Chest,
	SlideSplash,
	ElephantSplash,
	SmallRipples,
	MiddleRipples,
	GiraffeRipples,
	TrampolineRipples,
	Soap,
	EatingRed,EatingYellow,EatingIceCream
}
public enum SceneType{
	None,
	LiquidTest,
	Hub,
	GasStation,
	FixUFO,
	Maze,
	FeedAlien,
	Earth,
	PigTv,
	SpaceShip,
	BlackHole,
	Intro,
	CsParentsPageLandscape,
	UITest
}
public enum RewardCollectStatus {
	/// <summary>
	/// Zero is not a member, so a default-initialized value matches neither status.
	/// </summary>
	FirstTimeInBag = -1,
	AlreadyInTheBag = 1
}
public enum RewardType {
	Plant,
	SpaceshipCustomization,
	Collectables
}

/// Type of OBB mode.
/// None - disabled, TextAsset - use files from Resources, Unity - compatibility with Unity OBB format.
public enum OBBMode {None, TextAsset, Unity}
public enum HubObjectType{
	/// <summary>
	/// Explicit values keep serialized numbers fixed if entries are reordered.
	/// </summary>
	staticObject=0,
	paralaxedObject=1
}
public enum InteractiveObjectType{
	Meet,
	Soup,
	Drink,
	Ball,
	Balloon,
	Trophy,
	Pyramid,
	Pyramid_element_1,
	Pyramid_element_2,
	Pyramid_element_3,
	Flower_vase,
	Flowers
}
public enum ParticleVersionType{
	Standard,
	Hub
}
/// <summary>
/// Type of IAP mode (Used when I.A.P. Cosmos pack is implemented).
/// Enabled - use I.A.P.Cosmos, Disabled - don't.
/// </summary>
public enum IAPMode {
	/// <summary>
	/// Disabled is zero, so an unassigned IAPMode means the pack is unused.
	/// </summary>
	Disabled,
	Enabled
}
/// <summary>
/// Supported languages enum.
/// </summary>
public enum IntroLanguageEnum {
	/// <summary>
	/// Unknown is zero, so an unassigned language reads as Unknown, not English.
	/// </summary>
	Unknown,
	
	/// <summary>
	/// English language.
	/// </summary>
	English,
	
	/// <summary>
	/// Nederlands language.
	/// </summary>
	Dutch,
	
	/// <summary>
	/// Japaneze language.
	/// </summary>
	Japanese,
	
	/// <summary>
	/// Spanish language.
	/// </summary>
	Spanish,
	ChineseSimplified,
	ChineseTraditional,
}
