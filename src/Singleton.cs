/// <summary>
/// Creates one shared T when instance is first read and returns that same object from then on.
/// </summary>
public class Singleton<T> where T : class, new() {

	private static T obj;

	public static T instance {
		get {
			if (obj == null) {
				obj = new T ();
			}
			return obj;
		}
	}

	private Singleton () {}

}
