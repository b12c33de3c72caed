/*
 * Copies an ArrayList into a typed List, casting each element to T, so an element of another type
 * throws InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;

public static class ArrayListExtensions
{
	public static List<T> ToList<T>(this ArrayList arrayList)
	{
		List<T> list = new List<T>(arrayList.Count);
		foreach (T instance in arrayList)
			list.Add(instance);
		return list;
	}
}
