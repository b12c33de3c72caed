using System.Collections;

// A scene change effect: Out covers the old scene, In uncovers the new one; both yield until their effect ends.
public abstract class Transition
{
    public abstract string Name { get; }

    public abstract IEnumerator CoTransitionIn(float duration);

    public abstract IEnumerator CoTransitionOut(float duration);
}
