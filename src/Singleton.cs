/// <summary>
/// Builds one instance of T per type on first Get, through a nested holder's static initializer.
/// </summary>
public class Singleton<T> where T : new()
{
    public Singleton(){}

    private class SingletonCreator
    {
        public static readonly T instance = new T();
    }

    public static T Get()
    {
        return SingletonCreator.instance;
    }
}
