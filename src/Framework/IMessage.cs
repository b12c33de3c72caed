/// <summary>
/// Contract of a named message whose body and type can be reassigned.
/// </summary>
public interface IMessage
{
    string Name { get; }
    object Body { get; set; }
    string Type { get; set; }
}
