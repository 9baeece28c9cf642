/// <summary>
/// One shared instance of a plain class, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T instance;

	public static T GetInstance
	{
		get
		{
			if (instance == null)
			{
				instance = new T();
			}
			return instance;
		}
	}
}
