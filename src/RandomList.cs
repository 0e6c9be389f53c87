using System.Collections.Generic;

/// <summary>
/// Picks random items from a copy of a list. GetAny does not remove what it picks; an item taken
/// out with RemoveFromRemaining is not picked again.
/// </summary>
public class RandomList<T> {
	List<T> remaining;

	public RandomList(List<T> list){
		remaining = new List<T>(list);
	}

	/// <summary>
	/// A random remaining item, or the default value when none is left.
	/// </summary>
	public T GetAny(){
		if (remaining.Count == 0) {
			return default(T);
		}
		return remaining[Mathf2.BetterRandomInt(0, remaining.Count - 1)];
	}

	public void RemoveFromRemaining(T item){
		remaining.Remove(item);
	}
}
