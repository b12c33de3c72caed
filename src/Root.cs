/// <summary>
/// A data container over Data.Root that adds nothing.
/// </summary>
public class Root : DataContainer<Data.Root>
{
	public Root()
	{
	}
}					
