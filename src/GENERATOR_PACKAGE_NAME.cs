/// <summary>
/// Generator package choices: all, single shapes, or two-shape pairs.
/// </summary>
public enum GENERATOR_PACKAGE_NAME
{
	ALL = 0,
	HEXA = 1,
	QUAD = 2,
	TRI = 3,
	VER = 4,
	HEXA_QUAD = 5,
	HEXA_TRI = 6,
	HEXA_VER = 7,
	QUAD_TRI = 8,
	QUAD_VER = 9,
	TRI_VER = 10
}
