using UnityEngine;
/// <summary>
/// 继承Component单例泛型
/// </summary>
/// <typeparam name="T"></typeparam>
public class Cyvotor_ComponentSingletonObject<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Stored as MonoBehaviour, so instance returns null if SetInstance was given a component that
	/// is not a T.
	/// </summary>
	private static MonoBehaviour _instance = null;
	public static T instance
	{
		get
		{
			return _instance as T;
		}
	}

	/// <summary>
	/// Every Awake overwrites the static, so the most recently awakened copy wins.
	/// </summary>
	private void Awake()
	{
		SetInstance(this);
	}

	/// <summary>
	/// 设置单例
	/// </summary>
	/// <param name="setI"></param>
	public void SetInstance(MonoBehaviour setI)
	{
		_instance = setI;
	}

	/// <summary>
	/// 显示
	/// </summary>
	public virtual void Show()
	{
		_instance.gameObject.SetActive(true);
	}

	/// <summary>
	/// 隐藏
	/// </summary>
	public virtual void Hide()
	{
		_instance.gameObject.SetActive(false);
	}
}
