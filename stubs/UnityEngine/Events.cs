// Stand-in for the Unity engine's events: listeners kept in a delegate and called in the order they were added.
namespace UnityEngine.Events;

public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

public abstract class UnityEvent<T0, T1>
{
    UnityAction<T0, T1> calls;

    public void AddListener(UnityAction<T0, T1> call)
    {
        calls += call;
    }

    public void Invoke(T0 arg0, T1 arg1)
    {
        calls?.Invoke(arg0, arg1);
    }
}
