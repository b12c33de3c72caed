/// <summary>
/// Bubble states: plain, matched, special items with their match variants, obstacles, links,
/// dropping and flying.
/// </summary>
public enum BubbleState
{
	Stay = 0,
	Match = 1,
	Lightning = 2,
	Bomb = 3,
	Rainbow = 4,
	Drop = 5,
	Spike = 6,
	LightningMatch = 7,
	BombMatch = 8,
	RainbowMatch = 9,
	Copy = 10,
	Cloud = 11,
	Wood = 12,
	Link = 13,
	Unlink = 14,
	Rocket = 15,
	RocketMatch = 16,
	WaterBomb = 17,
	WaterBombMatch = 18,
	Beachball = 19,
	Pinata = 20,
	Fly = 21
}
