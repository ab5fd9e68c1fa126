/// <summary>
/// Declares the game's named kinds, states and directions as plain enums that hold only constants,
/// so each member is an int counted from 0 in declaration order; inserting, removing or reordering
/// a member shifts the value of every later one.
/// </summary>
public enum BonusType
{
	Coin,
	Diamond,
	GameBooster,
	Lives,
	SpinWheel,
	Money
}
public enum DoItemDeathType
{
	Player,
	ItemSelf,
	Creature
}
public enum GameBoosterType
{
	ClearLattice,
	SwapItem,
	Horizontal,
	Vertical,
	XCross,
	ColorPop,
	ITNProps
}
/// <summary>
/// Static is 0 and IsHide is 7.
/// </summary>
public enum GameItemStatus
{
	Static,
	Drop,
	Fly,
	ToPop,
	DefulDeath,
	PlayDeathAnimation,
	IsDeathOver,
	IsHide
}
public enum GameLevelCompleteType
{
	ClearAllItem,
	SaveItem,
	OpenTop,
}
public enum GameLevelLimitType
{
	Moves,
	Time
}
public enum GameLevelType
{
	Match,
	Line
}
public enum GameLevelUnlockType
{
	Standard,
	Coin,
	Diamond,
	Money,
	StarCount,
	PlayerLevel,
	FacebookShare
}
/// <summary>
/// Wait is 0 and GameOver is 9; the numbers follow only the declaration order.
/// </summary>
public enum GameStatus
{
	Wait,
	LoadingItem,
	MoveItemCamera,
	ShowLevelTarget,
	StartGame,
	InGaming,
	LevelCompose,
	LevelWin,
	LevelLose,
	GameOver
}
public enum GamingStatus
{
	ComputingPopBubble,
	PopBubble,
	DropNotFixedBubble,
	MoveItemRoot,
	MoveAllItem,
	RoundOver,
	OpenTopLattice,
	PlayerInput,
	AddMagicPotionItem,
	ShootingBubble,
	ChooseGameBooster
}
public enum ItemAssignPopType
{
	StandardPop,
	MagicPop,
	HorizontalPop,
	VerticalPop,
	CrossPop,
	BombPop,
	ColorPop
}
public enum ItemBooleanType
{
	NoneLimit,
	Life,
	LifeRange,
	Level,
	LevelRange,
	InTopLayer,
	InBottomLayer,
	BottomNoFullItem
}
public enum ItemEventType
{
	AroundDyeing,
	AroundReplacedItem,
	SelfReplacedItem,
	AddMoves,
	AddTimes
}
public enum ItemExpandMatchType
{
	AllContain,
	AssignItem
}
public enum ItemMagicType
{
	HorizontalPop,
	ArrowPop,
	Bomb,
	BombRange2,
	ColorPop
}
public enum ItemMapMoveType
{
	AroundRandom
}
public enum ItemMoveType
{
	None,
	Swap,
	Drop,
	Line,
	Curve,
	ScaleCurve,
	ScaleLine
}
/// <summary>
/// ColorPop is 5 here, 6 in ItemAssignPopType and 4 in ItemMagicType, so casting between these
/// enums through int does not match members by name.
/// </summary>
public enum ItemPopType
{
	StandardPop,
	AroundPop,
	HorizontalPop,
	ArrowPop,
	Bomb,
	ColorPop,
	DropGet
}
public enum ItemStopEventType
{
	None,
	AroundPop,
	AroundNonePop,
	PopThisItem
}
public enum ItemType
{
	Standard,
	MagicItem,
	DropItem,
	Obstacle
}
public enum Cyvotor_TweenType
{
	PositionTween,
	RotateTween,
	ScaleTween,
	ColorTween,
	AlphaTween,
	FieldOfViewTween
}
public enum LatticeMatrixDirection
{
	Left,
	Right,
	UpLeft,
	UpRight,
	DownLeft,
	DownRight
}
public enum LatticeSpawnItemType
{
	Spawn,
	DropItem,
	AssignLattice
}
/// <summary>
/// Middle is 0, Bottom 1 and Bottom02 2; the trailing comma adds no member.
/// </summary>
public enum Position
{
	Middle,
	Bottom,
	Bottom02,
}
