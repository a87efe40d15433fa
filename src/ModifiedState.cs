/// <summary>
/// Values are distinct powers of two, Bump=1 to WhatStop=65536, so bitwise OR combines states.
/// </summary>
public enum ModifiedState
{
	None = 0,
	Bump = 1,
	Phone = 2,
	Wet = 4,
	Statue = 8,
	Cold = 16,
	MimeWall = 32,
	Ride = 64,
	SkaterTrick = 128,
	SkaterFall = 256,
	SkaterRide = 512,
	Treadmill = 1024,
	BalloonRide = 2048,
	BalloonFall = 4096,
	ShootStop = 8192,
	KaratekaBicycle = 16384,
	WhatRun = 32768,
	WhatStop = 65536
}
