using UnityEngine;

/// <summary>
/// 继承MonoBehaviour单例泛型
/// </summary>
/// <typeparam name="T"></typeparam>
public class Cyvotor_SingletonObject<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Nothing assigns this automatically. instance stays null until SetInstance is called.
	/// </summary>
	private static T _instance;
	public static T instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// 设置单例
	/// </summary>
	/// <param name="setI"></param>
	public void SetInstance(T setI)
	{
		_instance = setI;
	}

}
