public static class ArrayHelper
{
	/// <summary>
	/// A random element, or default(T) for an empty array.
	/// </summary>
	public static T RandomElement<T>(ref T[] array)
	{
		return array.Length == 0 ? default(T) : array[UnityEngine.Random.Range(0, array.Length)];
	}
}
