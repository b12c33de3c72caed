namespace Data
{
	// One cell of a level: x and y on the hex grid, c the colour code, t the BubbleType value.
	public class Bubble
	{
		public int x;
		public int y;
		public int c;
		public int t;
	}
}
