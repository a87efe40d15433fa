/// <summary>
/// Numbers A01 to B15 consecutively from 1 to 30; X01 is 100.
/// </summary>
public enum LevelIDs
{
	A01 = 1,
	A02,
	A03,
	A04,
	A05,
	A06,
	A07,
	A08,
	A09,
	A10,
	A11,
	A12,
	A13,
	A14,
	A15,
	B01,
	B02,
	B03,
	B04,
	B05,
	B06,
	B07,
	B08,
	B09,
	B10,
	B11,
	B12,
	B13,
	B14,
	B15,
	X01 = 100
}
