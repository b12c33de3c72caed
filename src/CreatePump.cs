/// <summary>
/// A pump step that asks PC to create Bee/Honey and Ladybird/Leaves bubbles with no-op progress
/// callbacks, then resets PC.endPump and returns it as the next step.
/// </summary>
public class CreatePump : GamePump
{
    public override GamePump Next()
    {
        PC.CreateBubble(BubbleType.Bee, BubbleType.Honey, progress => { });
        PC.CreateBubble(BubbleType.Ladybird, BubbleType.Leaves, progress => { });
        PC.endPump.ResetPump();
        return PC.endPump;
    }

    public override PUMP_STATE State
    {
        get
        {
            return PUMP_STATE.CREATE;
        }
    }
}
